/*
 * Stands in for BDlib.dll, the native Blu-ray authoring library that TORBENIX calls through
 * Authoringware.Author (fuAuthor_Script_BD, fuAuthor_Script_BD_Ex, fuAbort_BD). Built as
 * libBDlib.so beside TORBENIX.exe.
 *
 * The script (AuthoringManager.AuthorBD): <bluray dest="folder"><title><clip file="..."/>...
 * </title>...</bluray>. It makes dest/BDMV with STREAM, PLAYLIST, CLIPINF and BACKUP, and
 * dest/CERTIFICATE; each title's clips, joined, are remuxed by Debian's ffmpeg into a BDAV
 * stream (192-byte packets) BDMV/STREAM/00001.m2ts, 00002.m2ts, ... The _Ex call takes the script
 * as text and the disc's index table, written as BDMV/index.bdmv. Progress (authoring.h): the
 * share of the titles made.
 */
#include "authoring.h"

static void author(void *hwnd, xmlDocPtr doc, const unsigned char *index, long long size)
{
    xmlNodePtr root = doc ? xmlDocGetRootElement(doc) : NULL;
    char *dest = root ? attribute(root, "dest") : NULL;
    if (!dest)
    {
        post(hwnd, 0, FAILED);
        return;
    }
    static const char *folders[] = { "", "/BDMV", "/BDMV/STREAM", "/BDMV/PLAYLIST", "/BDMV/CLIPINF", "/BDMV/BACKUP", "/CERTIFICATE" };
    char path[4200];
    for (int n = 0; n < 7; n++)
    {
        snprintf(path, sizeof path, "%s%s", dest, folders[n]);
        mkdir(path, 0755);
    }
    if (index && size > 0)
    {
        snprintf(path, sizeof path, "%s/BDMV/index.bdmv", dest);
        FILE *file = fopen(path, "wb");
        if (file)
        {
            fwrite(index, 1, (size_t)size, file);
            fclose(file);
        }
    }
    int titles = 0, done = 0, ok = 1;
    for (xmlNodePtr title = root->children; title; title = title->next)
        titles += named(title, "title");
    for (xmlNodePtr title = root->children; title && ok; title = title->next)
    {
        if (!named(title, "title"))
            continue;
        char input[16384] = "concat:";
        for (xmlNodePtr clip = title->children; clip; clip = clip->next)
        {
            char *file = named(clip, "clip") ? attribute(clip, "file") : NULL;
            if (file && strlen(input) + strlen(file) + 2 < sizeof input)
                strcat(strcat(input, strlen(input) > 7 ? "|" : ""), file);
            xmlFree(file);
        }
        snprintf(path, sizeof path, "%s/BDMV/STREAM/%05d.m2ts", dest, ++done);
        char *argv[] = { "ffmpeg", "-nostdin", "-y", "-v", "error", "-i", input, "-map", "0", "-c", "copy", "-f", "mpegts", "-mpegts_m2ts_mode", "1", path, NULL };
        ok = run(argv, NULL, NULL, NULL, NULL) && exists(path);
        post(hwnd, done * 100 / titles, WORKING);
    }
    post(hwnd, 100, aborted ? CANCELLED : ok ? DONE : FAILED);
    xmlFree(dest);
}

void fuAuthor_Script_BD(void *hwnd, const char *script)
{
    aborted = 0;
    xmlDocPtr doc = xmlReadFile(script, NULL, 0);
    author(hwnd, doc, NULL, 0);
    xmlFreeDoc(doc);
}

void fuAuthor_Script_BD_Ex(void *hwnd, const char *script, const unsigned char *index, long long size)
{
    aborted = 0;
    xmlDocPtr doc = xmlReadMemory(script, (int)strlen(script), "script.xml", NULL, 0);
    author(hwnd, doc, index, size);
    xmlFreeDoc(doc);
}

void fuAbort_BD(void)
{
    stop();
}
