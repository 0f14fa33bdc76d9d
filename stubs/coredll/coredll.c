/* Stand-in for the Windows CE core library coredll.dll: the functions that CoreWrapperClass
 * and SetAutostart import, for running on Linux under Mono (libcoredll.so beside the
 * assembly). Memory figures come from /proc/meminfo; the backlight and contrast escapes and the
 * memory split are kept as state; touch calibration and the registry flush answer success. When
 * COREDLL_LOG names a file, every call is appended to it as one line. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <limits.h>

typedef struct { int command; int parm; } ContrastCmdInputParm;
typedef struct { int dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys, dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual; } MEMORYSTATUS;

enum { CONTRASTCOMMAND = 6149, BACKLIGHTCOMMAND = 6153, PAGE_SIZE = 4096 };

static int backlight_on = 1;
static int contrast = 5, contrast_max = 10, contrast_default = 5;
static int store_pages = -1;
static char display_context;

static void log_call(const char *fmt, ...)
{
    const char *name = getenv("COREDLL_LOG");
    if (!name || !*name) return;
    FILE *f = fopen(name, "a");
    if (!f) return;
    va_list ap;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

static long long meminfo_kb(const char *key)
{
    char line[256];
    long long value = 0;
    FILE *f = fopen("/proc/meminfo", "r");
    if (!f) return 0;
    while (fgets(line, sizeof line, f))
        if (strncmp(line, key, strlen(key)) == 0 && line[strlen(key)] == ':') { value = atoll(line + strlen(key) + 1); break; }
    fclose(f);
    return value;
}

static int clamp_int(long long v) { return v > INT_MAX ? INT_MAX : (int)v; }

int GlobalMemoryStatus(MEMORYSTATUS *status)
{
    long long total = meminfo_kb("MemTotal") * 1024, avail = meminfo_kb("MemAvailable") * 1024;
    memset(status, 0, sizeof *status);
    status->dwLength = sizeof *status;
    status->dwMemoryLoad = total > 0 ? (int)(100 * (total - avail) / total) : 0;
    status->dwTotalPhys = clamp_int(total);
    status->dwAvailPhys = clamp_int(avail);
    log_call("GlobalMemoryStatus %d", status->dwAvailPhys);
    return 1;
}

void *CreateDC(const char *driver, const char *device, const char *output, int init)
{
    log_call("CreateDC %s", driver ? driver : "");
    return &display_context;
}

int DeleteDC(void *hdc)
{
    log_call("DeleteDC");
    return hdc == &display_context;
}

int ExtEscape(void *hdc, int escape, int in_size, ContrastCmdInputParm *in, int out_size, ContrastCmdInputParm *out)
{
    if (hdc != &display_context || !in) return -1;
    if (escape == BACKLIGHTCOMMAND) {
        if (in->command == 0) backlight_on = 1;
        else if (in->command == 1) backlight_on = 0;
        else if (in->command != 2) return -1;
        if (out) out->parm = backlight_on;
        log_call("ExtEscape backlight %s", backlight_on ? "on" : "off");
        return 1;
    }
    if (escape == CONTRASTCOMMAND) {
        switch (in->command) {
        case 0: break;
        case 1: contrast = in->parm; break;
        case 2: if (contrast < contrast_max) contrast++; break;
        case 3: if (contrast > 0) contrast--; break;
        case 4: contrast = contrast_default; break;
        case 5: if (out) out->parm = contrast_max; log_call("ExtEscape contrast max %d", contrast_max); return 1;
        default: return -1;
        }
        if (out) out->parm = contrast;
        log_call("ExtEscape contrast %d", contrast);
        return 1;
    }
    return -1;
}

static int total_pages(void) { return clamp_int(meminfo_kb("MemTotal") * 1024 / PAGE_SIZE); }

int GetSystemMemoryDivision(int *store, int *ram, int *page_size)
{
    int total = total_pages();
    if (store_pages < 0) store_pages = total / 2;
    *store = store_pages;
    *ram = total - store_pages;
    *page_size = PAGE_SIZE;
    log_call("GetSystemMemoryDivision %d %d %d", *store, *ram, *page_size);
    return 1;
}

int SetSystemMemoryDivision(int store)
{
    if (store < 0 || store > total_pages()) return 1; /* SYSMEM_FAILED */
    store_pages = store;
    log_call("SetSystemMemoryDivision %d", store);
    return 0; /* SYSMEM_CHANGED */
}

int TouchCalibrate(void)
{
    log_call("TouchCalibrate");
    return 1;
}

int RegFlushKey(unsigned long long hkey)
{
    log_call("RegFlushKey 0x%llx", hkey);
    return 1;
}
