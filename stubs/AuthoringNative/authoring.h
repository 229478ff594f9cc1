/*
 * Shared by the stand-ins for the native authoring libraries (dvdlibx.c, bdlib.c): running a
 * program while reading its messages, stopping it on an abort, and posting progress to the
 * program's window.
 *
 * Progress reaches the program as the window message WM_UPDATE_PROGRESS (0x12D), posted to the
 * window handle the program hands in (Authoringware.AuthoringProgressControl.GetHandle). Under
 * Mono's X11 Windows Forms driver that handle is the control's X window, and an X ClientMessage of
 * type "_SWF_PostMessageAtom" sent to it arrives as a posted message: data.l[0] the handle, l[1]
 * the message, l[2] wParam, l[3] lParam. Here wParam is the percent done (0-100) and lParam the
 * state: WORKING 0, DONE 1, FAILED 2, CANCELLED 11 (ERROR_CANCELLED).
 *
 * An abort (fuAbort_*) stops the program running for the call and makes the call return; each
 * call starts unaborted.
 */
#include <X11/Xlib.h>
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>
#include <libxml/parser.h>
#include <libxml/tree.h>

#define WM_UPDATE_PROGRESS 0x12D
enum { WORKING = 0, DONE = 1, FAILED = 2, CANCELLED = 11 };

extern char **environ;
static volatile int aborted;
static volatile pid_t child;

static void post(void *hwnd, int percent, int state)
{
    Display *display = hwnd ? XOpenDisplay(NULL) : NULL;
    if (!display)
        return;
    XEvent event;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hwnd;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long)hwnd;
    event.xclient.data.l[1] = WM_UPDATE_PROGRESS;
    event.xclient.data.l[2] = percent;
    event.xclient.data.l[3] = state;
    XSendEvent(display, (Window)hwnd, False, 0, &event);
    XFlush(display);
    XCloseDisplay(display);
}

/* Runs argv with standard input from in and output to out (each when not NULL); each line it
 * writes to standard error (and output, without out) goes to seen. True when it ran to its end
 * with exit code 0, unaborted. */
static int run(char *const argv[], const char *in, const char *out, void (*seen)(const char *line, void *context), void *context)
{
    int pipes[2], status = 0;
    if (aborted || pipe(pipes) != 0)
        return 0;
    posix_spawn_file_actions_t actions;
    posix_spawn_file_actions_init(&actions);
    if (in)
        posix_spawn_file_actions_addopen(&actions, 0, in, O_RDONLY, 0);
    else
        posix_spawn_file_actions_addopen(&actions, 0, "/dev/null", O_RDONLY, 0);
    if (out)
        posix_spawn_file_actions_addopen(&actions, 1, out, O_WRONLY | O_CREAT | O_TRUNC, 0644);
    else
        posix_spawn_file_actions_adddup2(&actions, pipes[1], 1);
    posix_spawn_file_actions_adddup2(&actions, pipes[1], 2);
    posix_spawn_file_actions_addclose(&actions, pipes[0]);
    pid_t pid;
    int started = posix_spawnp(&pid, argv[0], &actions, NULL, argv, environ) == 0;
    posix_spawn_file_actions_destroy(&actions);
    close(pipes[1]);
    if (started)
    {
        child = pid;
        if (aborted)
            kill(pid, SIGTERM);
        FILE *messages = fdopen(pipes[0], "r");
        char line[4096];
        while (fgets(line, sizeof line, messages))
            if (seen)
                seen(line, context);
        fclose(messages);
        /* Mono may reap the child first; then its end counts as a good one and the caller
         * judges by the files written. */
        if (waitpid(pid, &status, 0) != pid)
            status = 0;
        child = 0;
    }
    else
        close(pipes[0]);
    return started && !aborted && WIFEXITED(status) && WEXITSTATUS(status) == 0;
}

static void stop(void)
{
    aborted = 1;
    if (child > 0)
        kill(child, SIGTERM);
}

static int exists(const char *path)
{
    struct stat info;
    return stat(path, &info) == 0;
}

/* The attribute's value (libxml2's copy, to be freed), or NULL. */
static inline char *attribute(xmlNodePtr node, const char *name)
{
    return (char *)xmlGetProp(node, (const xmlChar *)name);
}

static inline int named(xmlNodePtr node, const char *name)
{
    return node->type == XML_ELEMENT_NODE && strcmp((const char *)node->name, name) == 0;
}
