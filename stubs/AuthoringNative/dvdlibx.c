/*
 * Stands in for dvdlibx.dll, the native DVD authoring library that TORBENIX calls through
 * Authoringware.Author (fuAuthor_Script_VB, fuAbort_VB). Built as libdvdlibx.so beside
 * TORBENIX.exe, where Mono finds it for DllImport("dvdlibx.dll").
 *
 * The script (ScriptHelperDVD) is a dvdauthor project whose menu pages carry what spumux needs:
 * on a menu's <vob>, the highlight and select images of its buttons; on the buttons of its <pgc>,
 * their areas (x0 y0 x1 y1). The highlights of each such vob are muxed into its background by
 * Debian's spumux, then dvdauthor makes the disc folder (dest/VIDEO_TS). Progress (authoring.h):
 * the share of the files processed.
 */
#include "authoring.h"

typedef struct { void *hwnd; int done, total; } Progress;

static void advance(Progress *progress)
{
    if (progress->done < progress->total)
        progress->done++;
    post(progress->hwnd, progress->done * 100 / (progress->total + 1), WORKING);
}

/* dvdauthor says "STAT: Processing <file>..." as it takes each vob. */
static void dvdauthor_line(const char *line, void *context)
{
    if (strncmp(line, "STAT: Processing", 16) == 0)
        advance((Progress *)context);
}

/* Counts the vobs, and lists them when vobs is not NULL. */
static void collect(xmlNodePtr node, xmlNodePtr *vobs, int *count)
{
    for (; node; node = node->next)
        if (named(node, "vob"))
        {
            if (vobs)
                vobs[*count] = node;
            (*count)++;
        }
        else if (node->type == XML_ELEMENT_NODE)
            collect(node->children, vobs, count);
}

/* Moves the vob's highlight images and its pgc's button areas into a spumux project, muxes them
 * into vob.spu.mpg and points the vob at it. */
static int mux_buttons(xmlNodePtr vob, const char *highlight)
{
    static const char *corners[] = { "x0", "y0", "x1", "y1" };
    char *file = attribute(vob, "file"), *select = attribute(vob, "select");
    char spumux[4200], muxed[4200];
    snprintf(spumux, sizeof spumux, "%s.spumux.xml", file);
    snprintf(muxed, sizeof muxed, "%s.spu.mpg", file);
    xmlDocPtr doc = xmlNewDoc((const xmlChar *)"1.0");
    xmlNodePtr root = xmlNewNode(NULL, (const xmlChar *)"subpictures");
    xmlDocSetRootElement(doc, root);
    xmlNodePtr spu = xmlNewChild(xmlNewChild(root, NULL, (const xmlChar *)"stream", NULL), NULL, (const xmlChar *)"spu", NULL);
    xmlNewProp(spu, (const xmlChar *)"start", (const xmlChar *)"00:00:00.00");
    xmlNewProp(spu, (const xmlChar *)"force", (const xmlChar *)"yes");
    xmlNewProp(spu, (const xmlChar *)"highlight", (const xmlChar *)highlight);
    xmlNewProp(spu, (const xmlChar *)"select", (const xmlChar *)(select ? select : highlight));
    for (xmlNodePtr button = vob->parent->children; button; button = button->next)
    {
        if (!named(button, "button"))
            continue;
        xmlNodePtr area = xmlNewChild(spu, NULL, (const xmlChar *)"button", NULL);
        char *name = attribute(button, "name");
        xmlNewProp(area, (const xmlChar *)"name", (const xmlChar *)name);
        xmlFree(name);
        for (int n = 0; n < 4; n++)
        {
            char *value = attribute(button, corners[n]);
            if (value)
                xmlNewProp(area, (const xmlChar *)corners[n], (const xmlChar *)value);
            xmlFree(value);
            xmlUnsetProp(button, (const xmlChar *)corners[n]);
        }
    }
    int ok = xmlSaveFile(spumux, doc) > 0;
    xmlFreeDoc(doc);
    char *argv[] = { "spumux", "-m", "dvd", spumux, NULL };
    ok = ok && run(argv, file, muxed, NULL, NULL);
    unlink(spumux);
    xmlSetProp(vob, (const xmlChar *)"file", (const xmlChar *)muxed);
    xmlUnsetProp(vob, (const xmlChar *)"highlight");
    xmlUnsetProp(vob, (const xmlChar *)"select");
    xmlFree(file);
    xmlFree(select);
    return ok;
}

void fuAuthor_Script_VB(void *hwnd, const char *script)
{
    aborted = 0;
    xmlDocPtr doc = xmlReadFile(script, NULL, 0);
    if (!doc)
    {
        post(hwnd, 0, FAILED);
        return;
    }
    xmlNodePtr root = xmlDocGetRootElement(doc);
    int count = 0, ok = 1;
    collect(root, NULL, &count);
    xmlNodePtr *vobs = calloc(count + 1, sizeof *vobs);
    Progress progress = { hwnd, 0, 0 };
    collect(root, vobs, &progress.total);
    for (int n = 0; n < count; n++)
        progress.total += xmlHasProp(vobs[n], (const xmlChar *)"highlight") != NULL;
    for (int n = 0; n < count; n++)
    {
        char *highlight = attribute(vobs[n], "highlight");
        if (highlight)
        {
            ok = ok && mux_buttons(vobs[n], highlight);
            advance(&progress);
        }
        xmlFree(highlight);
    }
    char project[4200];
    snprintf(project, sizeof project, "%s.dvdauthor.xml", script);
    ok = ok && xmlSaveFile(project, doc) > 0;
    char *argv[] = { "dvdauthor", "-x", project, NULL };
    ok = ok && run(argv, NULL, NULL, dvdauthor_line, &progress);
    unlink(project);
    char *dest = attribute(root, "dest"), ifo[4200];
    snprintf(ifo, sizeof ifo, "%s/VIDEO_TS/VIDEO_TS.IFO", dest ? dest : ".");
    for (int n = 0; n < count; n++)
    {
        char *file = attribute(vobs[n], "file");
        if (file && strstr(file, ".spu.mpg"))
            unlink(file);
        xmlFree(file);
    }
    post(hwnd, 100, aborted ? CANCELLED : ok && exists(ifo) ? DONE : FAILED);
    xmlFree(dest);
    free(vobs);
    xmlFreeDoc(doc);
}

void fuAbort_VB(void)
{
    stop();
}
