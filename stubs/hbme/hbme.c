/*
 * Stand-in for the driver of the call-management device (hbme), which can't be had here.
 * It holds only the functions that CallNotify calls, on one simulated device:
 *  - HBME_DEVICES sets how many devices HBME_EnumDevices finds (1 when unset, 0 for none);
 *  - HBME_BUSY=1 makes HBME_InitDev fail, as on a port that another program holds;
 *  - the events of the telephone line (1 incoming, 5 off-hook, 12 answered, 13 called) are read
 *    from the text file named by HBME_EVENTS, one event per check, each line "state line number";
 *  - Dial makes a pending dialling event (2) and SoftPutDown a pending on-hook event (4);
 *  - StartRecord writes an empty WAV file, which StopRecord closes.
 * Strings are returned from strdup (the caller frees them) or NULL.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define STATES 14
#define LINES 16

struct event {
    int line;
    char num[64];
    char date[32];
    int happened;
};

static int opened = 0;
static int pending = 0;
static char events_name[512];
static long events_read = 0;
static struct event last[STATES];
static FILE *records[LINES];
static int paused[LINES];

static char *copy(const char *text)
{
    return text ? strdup(text) : NULL;
}

static void happen(int state, int line, const char *num, int size)
{
    time_t now = time(NULL);
    struct event *e = &last[state];
    if (size < 0 || size >= (int)sizeof(e->num))
        size = sizeof(e->num) - 1;
    e->line = line;
    snprintf(e->num, sizeof(e->num), "%.*s", size, num ? num : "");
    strftime(e->date, sizeof(e->date), "%Y-%m-%d %H:%M:%S", localtime(&now));
    e->happened = 1;
    pending = state;
}

/* the next event of the telephone line, from the file that HBME_EVENTS names */
static void read_line_event(void)
{
    const char *name = getenv("HBME_EVENTS");
    char text[128], num[64] = "";
    int state, line;
    FILE *f;
    if (!name || !(f = fopen(name, "r")))
        return;
    if (strcmp(name, events_name) != 0) {
        snprintf(events_name, sizeof(events_name), "%s", name);
        events_read = 0;
    }
    if (fseek(f, events_read, SEEK_SET) == 0 && fgets(text, sizeof(text), f)) {
        events_read = ftell(f);
        if (sscanf(text, "%d %d %63s", &state, &line, num) >= 2 && state > 0 && state < STATES)
            happen(state, line, num, -1);
    }
    fclose(f);
}

int HBME_EnumDevices(void)
{
    const char *devices = getenv("HBME_DEVICES");
    return devices ? atoi(devices) : 1;
}

char *HBME_GetDevicePort(int index)
{
    char port[16];
    snprintf(port, sizeof(port), "USB%d", index);
    return strdup(port);
}

int HBME_InitDev(const char *com, int baudrate, int st)
{
    const char *busy = getenv("HBME_BUSY");
    opened = !(busy && atoi(busy));
    return opened;
}

void HBME_CloseDev(void)
{
    opened = 0;
}

int HBME_CheckDev(void)
{
    if (!opened)
        return -1;
    if (pending == 0)
        read_line_event();
    return pending;
}

void HBME_ClearCheckState(void)
{
    pending = 0;
}

static char *num_of(int state) { return last[state].happened ? copy(last[state].num) : NULL; }
static char *date_of(int state) { return last[state].happened ? copy(last[state].date) : NULL; }

char *HBME_GetCallPhoneNum(void) { return num_of(1); }
char *HBME_GetCallPhoneDate(void) { return date_of(1); }
int HBME_GetCallPhoneLineNum(void) { return last[1].line; }
char *HBME_GetDialingPhoneNum(void) { return num_of(2); }
char *HBME_GetDialingPhoneDate(void) { return date_of(2); }
int HBME_GetDialingPhoneLineNum(void) { return last[2].line; }
char *HBME_GetDialedPhoneNum(void) { return num_of(12); }
char *HBME_GetDialedPhoneDate(void) { return date_of(12); }
int HBME_GetDialedPhoneLineNum(void) { return last[12].line; }
char *HBME_GetCalledPhoneNum(void) { return num_of(13); }
char *HBME_GetCalledPhoneDate(void) { return date_of(13); }
int HBME_GetCalledPhoneLineNum(void) { return last[13].line; }

void HBME_Dial(int line, const char *num, int sz)
{
    happen(2, line, num, sz);
}

void HBME_SoftPutDown(int line)
{
    happen(4, line, "", 0);
}

/* an empty 8 kHz, 16-bit mono WAV file */
int HBME_StartRecord(int line, const char *file)
{
    static const unsigned char header[44] = {
        'R', 'I', 'F', 'F', 36, 0, 0, 0, 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ', 16, 0, 0, 0,
        1, 0, 1, 0, 0x40, 0x1f, 0, 0, 0x80, 0x3e, 0, 0, 2, 0, 16, 0, 'd', 'a', 't', 'a', 0, 0, 0, 0};
    FILE *f;
    if (line < 0 || line >= LINES || !file || !(f = fopen(file, "wb")))
        return 0;
    fwrite(header, 1, sizeof(header), f);
    fflush(f);
    if (records[line])
        fclose(records[line]);
    records[line] = f;
    paused[line] = 0;
    return 1;
}

void HBME_PauseRecord(int line)
{
    if (line >= 0 && line < LINES && records[line])
        paused[line] = 1;
}

void HBME_ResumeRecord(int line)
{
    if (line >= 0 && line < LINES && records[line])
        paused[line] = 0;
}

void HBME_StopRecord(int line)
{
    if (line >= 0 && line < LINES && records[line]) {
        fclose(records[line]);
        records[line] = NULL;
        paused[line] = 0;
    }
}
