/*
 * Stands in for writelib.dll, the native disc writing library that TORBENIX declares in
 * TORBENIX.Authoring.Record. Built as libwritelib.so beside TORBENIX.exe, where Mono finds it for
 * DllImport("writelib.dll"). It works on the stand-in drive of stubs/WriterNative: the folder
 * $TORBENIX_DRIVE (else $XDG_DATA_HOME/TORBENIX/Drive, ~/.local/share/TORBENIX/Drive), its state.txt
 * and disc.iso as described at the top of stubs/WriterNative/Drive.cs. The drive goes by its Name.
 *
 * fuGetDrive: the drive's name in szDrive0; returns the number of drives, 1.
 * fuGetDiscStatus: the book type (the medium's type; DVD-ROM for DVD+R/+RW of BookType avDBT_Rom),
 *   the disc status (Blank, Appendable or Complete), the capacity in 2048-byte blocks and the
 *   write speeds (x), the highest first, halving; returns 0 or an error below.
 * fuUtility: LoadDisk closes the tray, EjectDisk opens it, Erase blanks a rewritable disc,
 *   FormatBDRE a BD-RE; nParam is not used.
 * fuWrite: nBurn_Type is not used. With input objects, genisoimage builds an image (ISO 9660 with
 *   Joliet, Rock Ridge and UDF) holding each at its root under its own name, into szImage_File
 *   (kept) or the drive folder (dropped after); without, the image szImage_File is taken. The image
 *   is written onto the blank medium at the drive's speed (WriteSpeed, else the highest) and the
 *   disc closed (Sessions=1, Finalized=1), Operation/Progress kept in state.txt meanwhile.
 * fuStatus: 1 while a call runs, else the result of the last fuUtility or fuWrite: 0 done or
 *   -1 no such drive, -2 tray open, -3 no medium, -4 medium not blank, -5 not rewritable (not a
 *   BD-RE for FormatBDRE), -6 the image does not fit, -7 the image build failed, -8 the write
 *   failed, -9 aborted, -10 unknown tool. fuProgress: its percent done.
 * fuAbort stops the build or write running. Progress also goes to hwnd (authoring.h).
 */
#define _GNU_SOURCE
#include "../AuthoringNative/authoring.h"
#include <time.h>

typedef struct { char drive[8][260]; } DR_PARAM;
typedef struct { char book_type[10]; char disc_status[20]; unsigned max_blocks; char speed_count; unsigned write_speed[32]; } DISC_STATUS;

enum { NO_DRIVE = -1, TRAY_OPEN = -2, NO_MEDIUM = -3, NOT_BLANK = -4, NOT_REWRITABLE = -5, TOO_BIG = -6,
       BUILD_FAILED = -7, WRITE_FAILED = -8, ABORTED = -9, UNKNOWN_TOOL = -10 };
enum { LOAD_DISK = 1000, EJECT_DISK = 2000, ERASE = 3001, FORMAT_BDRE = 8000 };

/* Drive.cs's media types: family 0 CD, 1 DVD, 2 BD, 3 HD DVD */
static const struct { const char *type, *name; int family, rewritable, plus, dl; } media[] = {
    { "CdRom", "CD-ROM", 0, 0, 0, 0 }, { "CdR", "CD-R", 0, 0, 0, 0 }, { "CdRW", "CD-RW", 0, 1, 0, 0 },
    { "DvdRom", "DVD-ROM", 1, 0, 0, 0 }, { "DvdR", "DVD-R", 1, 0, 0, 0 }, { "DvdRW", "DVD-RW", 1, 1, 0, 0 },
    { "DvdRam", "DVD-RAM", 1, 1, 0, 0 }, { "DvdPlusR", "DVD+R", 1, 0, 1, 0 }, { "DvdPlusRW", "DVD+RW", 1, 1, 1, 0 },
    { "DvdROW", "DVD-R (overwrite)", 1, 0, 0, 0 }, { "DvdPlusRDL", "DVD+R DL", 1, 0, 1, 1 },
    { "DvdRDLSR", "DVD-R DL", 1, 0, 0, 1 }, { "DvdRDLJR", "DVD-R DL (layer jump)", 1, 0, 0, 1 },
    { "BdRom", "BD-ROM", 2, 0, 0, 0 }, { "BdRSR", "BD-R", 2, 0, 0, 0 }, { "BdRam", "BD-RE", 2, 1, 0, 0 },
    { "HdDvdRom", "HD DVD-ROM", 3, 0, 0, 0 }, { "HdDvdR", "HD DVD-R", 3, 0, 0, 0 }, { "HdDvdRam", "HD DVD-RAM", 3, 1, 0, 0 },
};
static const double rate1x[] = { 0.15, 1.32, 4.29, 4.36 };   /* MB/s */
static const int max_speed[] = { 48, 16, 12, 2 }, capacity[] = { 700, 4482, 23866, 14305 };

static volatile int progress, status;
static char folder[4096], keys[64][64], values[64][512];
static int entries;

static const char *get(const char *key)
{
    for (int i = 0; i < entries; i++)
        if (strcmp(keys[i], key) == 0)
            return values[i];
    return "";
}

static void set(const char *key, const char *value)
{
    int i = 0;
    while (i < entries && strcmp(keys[i], key) != 0)
        i++;
    if (i == 64)
        return;
    if (i == entries)
        snprintf(keys[entries++], sizeof keys[0], "%s", key);
    snprintf(values[i], sizeof values[0], "%s", value);
}

static char *file(char *path, const char *name)
{
    snprintf(path, 4200, "%s/%s", folder, name);
    return path;
}

static char *trim(char *text)
{
    while (*text == ' ' || *text == '\t')
        text++;
    for (char *end = text + strlen(text); end > text && strchr(" \t\r\n", end[-1]); )
        *--end = 0;
    return text;
}

/* the drive folder's state over the defaults */
static void load(void)
{
    static const char *defaults[] = { "Name", "TORBENIX Stand-in Writer", "Tray", "Closed", "Medium", "DvdPlusRW",
        "Sessions", "0", "Finalized", "0", "Bookmark", "", "BookType", "avDBT_Default", "WriteSpeed", "0",
        "Operation", "avSTO_NotSpecified", "Progress", "0" };
    const char *drive = getenv("TORBENIX_DRIVE"), *data = getenv("XDG_DATA_HOME");
    if (drive && *drive)
        snprintf(folder, sizeof folder, "%s", drive);
    else if (data && *data)
        snprintf(folder, sizeof folder, "%s/TORBENIX/Drive", data);
    else
        snprintf(folder, sizeof folder, "%s/.local/share/TORBENIX/Drive", getenv("HOME"));
    entries = 0;
    for (int i = 0; i < 20; i += 2)
        set(defaults[i], defaults[i + 1]);
    char path[4200], line[1024];
    FILE *state = fopen(file(path, "state.txt"), "r");
    while (state && fgets(line, sizeof line, state))
    {
        char *equals = strchr(line, '=');
        if (equals && equals > line)
        {
            *equals = 0;
            set(trim(line), trim(equals + 1));
        }
    }
    if (state)
        fclose(state);
}

/* state.txt replaced whole */
static void save(void)
{
    char path[4200], tmp[4200];
    strcpy(path, folder);
    for (char *slash = path + 1; (slash = strchr(slash, '/')); *slash++ = '/')
    {
        *slash = 0;
        mkdir(path, 0755);
    }
    mkdir(path, 0755);
    snprintf(tmp, sizeof tmp, "%s/state.%d.writelib.tmp", folder, (int)getpid());
    FILE *state = fopen(tmp, "w");
    if (!state)
        return;
    for (int i = 0; i < entries; i++)
        fprintf(state, "%s=%s\n", keys[i], values[i]);
    fclose(state);
    rename(tmp, file(path, "state.txt"));
}

static void report(void *hwnd, const char *operation, int percent)
{
    char text[16];
    progress = percent;
    load();
    set("Operation", operation);
    snprintf(text, sizeof text, "%d", percent);
    set("Progress", text);
    save();
    post(hwnd, percent, WORKING);
}

static void finish(void *hwnd, int result)
{
    if (result == 0)
        progress = 100;
    status = result;
    post(hwnd, progress, result == 0 ? DONE : result == ABORTED ? CANCELLED : FAILED);
}

static int medium(void)
{
    for (int i = 0; i < (int)(sizeof media / sizeof media[0]); i++)
        if (strcmp(media[i].type, get("Medium")) == 0)
            return i;
    return -1;
}

static int capacity_mb(int m) { return media[m].dl ? 8152 : capacity[media[m].family]; }

static int max_write(int m)
{
    int speed = max_speed[media[m].family];
    return media[m].rewritable ? (speed / 2 > 1 ? speed / 2 : 1) : speed;
}

static int blank(void)
{
    char path[4200];
    return !exists(file(path, "disc.iso"));
}

/* 0 when the named drive has its tray closed on a medium, else why not */
static int ready(const char *drive)
{
    load();
    if (!drive || strcmp(drive, get("Name")) != 0)
        return NO_DRIVE;
    if (strcmp(get("Tray"), "Closed") != 0)
        return TRAY_OPEN;
    return medium() < 0 ? NO_MEDIUM : 0;
}

int fuGetDrive(DR_PARAM *drives, void *hwnd)
{
    load();
    save();
    memset(drives, 0, sizeof *drives);
    snprintf(drives->drive[0], sizeof drives->drive[0], "%s", get("Name"));
    return 1;
}

int fuGetDiscStatus(const char *drive, DISC_STATUS *disc, void *hwnd)
{
    int result = ready(drive), m = medium();
    memset(disc, 0, sizeof *disc);
    if (result != 0)
        return result;
    int rom = media[m].plus && strcmp(get("BookType"), "avDBT_Rom") == 0;
    snprintf(disc->book_type, sizeof disc->book_type, "%s", rom ? "DVD-ROM" : media[m].name);
    snprintf(disc->disc_status, sizeof disc->disc_status, "%s", blank() ? "Blank" : atoi(get("Finalized")) ? "Complete" : "Appendable");
    disc->max_blocks = capacity_mb(m) * 512u;
    for (int speed = max_write(m); speed >= 1; speed /= 2)
        disc->write_speed[(int)disc->speed_count++] = speed;
    return 0;
}

void fuUtility(const char *drive, int tool, int param, void *hwnd)
{
    aborted = 0;
    status = 1;
    int result = ready(drive), m = medium();
    if (tool == LOAD_DISK || tool == EJECT_DISK)
    {
        result = result == NO_DRIVE ? NO_DRIVE : 0;
        if (result == 0)
            set("Tray", tool == LOAD_DISK ? "Closed" : "Open");
    }
    else if (tool != ERASE && tool != FORMAT_BDRE)
        result = UNKNOWN_TOOL;
    else if (result == 0 && (!media[m].rewritable || (tool == FORMAT_BDRE && strcmp(media[m].type, "BdRam") != 0)))
        result = NOT_REWRITABLE;
    else if (result == 0)
    {
        char path[4200];
        report(hwnd, tool == ERASE ? "avSTO_Erasing" : "avSTO_Formatting", 0);
        remove(file(path, "disc.iso"));
        set("Sessions", "0");
        set("Finalized", "0");
        set("Bookmark", "");
        set("Operation", "avSTO_NotSpecified");
        set("Progress", "100");
    }
    if (result != NO_DRIVE)
        save();
    finish(hwnd, result);
}

void fuAbort(void)
{
    stop();
}

int fuProgress(void)
{
    return progress;
}

int fuStatus(void)
{
    return status;
}

/* genisoimage says "nn.nn% done" as it goes: the first half */
static void built(const char *line, void *hwnd)
{
    if (strstr(line, "% done"))
        report(hwnd, "avSTO_ScanningFile", (int)atof(line) / 2);
}

static int build(const char (*objects)[260], int count, const char *image, const char *title, const char *publisher, const char *preparer, void *hwnd)
{
    char **argv = calloc(count + 17, sizeof *argv), **arg = argv;
    const char *fixed[] = { "genisoimage", "-quiet", "-input-charset", "utf-8", "-J", "-R", "-udf", "-graft-points", "-o", image };
    for (int i = 0; i < 10; i++)
        *arg++ = (char *)fixed[i];
    const char *options[] = { "-V", title, "-publisher", publisher, "-p", preparer };
    for (int i = 0; i < 6; i += 2)
        if (options[i + 1] && *options[i + 1])
        {
            *arg++ = (char *)options[i];
            *arg++ = (char *)options[i + 1];
        }
    char **grafts = arg;
    for (int i = 0; i < count; i++)
    {
        char path[260];
        snprintf(path, sizeof path, "%s", objects[i]);
        while (strlen(path) > 1 && path[strlen(path) - 1] == '/')
            path[strlen(path) - 1] = 0;
        const char *name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
        struct stat info;
        int directory = stat(path, &info) == 0 && S_ISDIR(info.st_mode);
        if (asprintf(arg, "%s%s=%s", name, directory ? "/" : "", path) > 0)
            arg++;
    }
    report(hwnd, "avSTO_ScanningFile", 0);
    int ok = run(argv, NULL, NULL, built, hwnd) && exists(image);
    while (arg > grafts)
        free(*--arg);
    free(argv);
    return ok ? 0 : aborted ? ABORTED : BUILD_FAILED;
}

static void pause_until(const struct timespec *start, double seconds)
{
    struct timespec now, wait;
    clock_gettime(CLOCK_MONOTONIC, &now);
    seconds -= (now.tv_sec - start->tv_sec) + (now.tv_nsec - start->tv_nsec) / 1e9;
    if (seconds <= 0)
        return;
    wait.tv_sec = (time_t)seconds;
    wait.tv_nsec = (long)((seconds - wait.tv_sec) * 1e9);
    nanosleep(&wait, NULL);
}

/* onto the blank medium at the drive's speed, then the disc closed; its progress from from to 100 */
static int burn(const char *image, int from, void *hwnd)
{
    static char buffer[1 << 20];
    char path[4200];
    int m = medium(), speed = atoi(get("WriteSpeed"));
    FILE *in = fopen(image, "rb"), *out = NULL;
    if (!in)
        return WRITE_FAILED;
    fseek(in, 0, SEEK_END);
    long length = ftell(in), done = 0;
    rewind(in);
    if ((length + (1 << 20) - 1) >> 20 > capacity_mb(m))
    {
        fclose(in);
        return TOO_BIG;
    }
    double rate = (speed > 0 && speed < max_write(m) ? speed : max_write(m)) * rate1x[media[m].family] * 1048576;
    set("Sessions", "1");
    set("Finalized", "0");
    save();
    out = fopen(file(path, "disc.iso"), "wb");
    struct timespec start;
    clock_gettime(CLOCK_MONOTONIC, &start);
    size_t n;
    while (out && !aborted && (n = fread(buffer, 1, sizeof buffer, in)) > 0 && fwrite(buffer, 1, n, out) == n)
    {
        done += n;
        pause_until(&start, done / rate);
        report(hwnd, "avSTO_Writing", from + (int)(done * (100 - from) / length));
    }
    int result = aborted ? ABORTED : !out || done < length ? WRITE_FAILED : 0;
    fclose(in);
    if (out)
        fclose(out);
    load();
    if (result == 0)
        set("Finalized", "1");
    set("Operation", "avSTO_NotSpecified");
    save();
    return result;
}

void fuWrite(int type, const char *drive, const char (*objects)[260], unsigned short count, const char *image,
             const char *title, const char *publisher, const char *preparer, void *hwnd)
{
    char temporary[4200] = "";
    aborted = 0;
    status = 1;
    progress = 0;
    int result = ready(drive);
    if (result == 0 && !blank())
        result = NOT_BLANK;
    if (result == 0 && count > 0)
    {
        if (!image || !*image)
            image = file(temporary, "writelib.iso");
        result = build(objects, count, image, title, publisher, preparer, hwnd);
        ready(drive);
    }
    if (result == 0)
        result = image ? burn(image, count > 0 ? 50 : 0, hwnd) : WRITE_FAILED;
    if (*temporary)
        remove(temporary);
    finish(hwnd, result);
}
