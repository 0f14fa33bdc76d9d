/* Stand-in for MicLink.dll, the panel's link to the microscope stand: a plain simulated stand for
 * running the panel software on Linux under Mono (libMicLink.so beside the assembly). The real
 * thing is the microscope. It exports every function that the MicLink class (MicLink.cs) and
 * the framework's Connection import, with the semantics that code relies on.
 *
 * Settings (environment variables, read when a link is opened; MICLINK_LOG on every write):
 *   MICLINK_STAND=<file>  the stand to simulate. Without it (or when the file cannot be read) no
 *                         stand answers: IsMicLinkConnected is 0 and every command times out.
 *   MICLINK_INPUT=<file>  device input, followed like `tail -f` while the link is open.
 *   MICLINK_LOG=<file>    every command received ("> 77020 100"), every reply ("< 77020"),
 *                         every event sent ("$ 77021 100") and the program's LogMicLink lines
 *                         ("# ...") are appended to it, one line each.
 *
 * Protocol (as the code uses it): a command is "NNCCC [params]", NN the module, CCC the command.
 * SendReceiveMicLink answers 1 with "NNCCC reply", 2 with an error id in the buffer (NN1CC for a
 * parameter the stand rejects, NN998 for a command the module does not know), -1 for a timeout
 * (a module that is not in the stand's list, or no stand). Events reach the receiver attached with
 * AttachMicLinkReceiver as "$NNCCC payload"; their code is the number of the query they report.
 *
 * Stand file: one item per line, '#' starts a comment line.
 *   stand <name>                    the stand name
 *   modules <master> <id> ...       the modules; the first is the master node, whose "<id>001"
 *                                   answers "<name> <id> <id> ..." unless an entry says otherwise
 *   <command> [<key> ...] = <value> an entry: the command (with the leading parameters that pick
 *                                   it) and what the stand answers after it. The reply is the
 *                                   entry's left side followed by the value, so "49021 1 = 120"
 *                                   answers "49021 1" with "49021 1 120". A command is matched by
 *                                   its longest leading part that has an entry, so "77003 =" answers
 *                                   "77003 1 1 1" with "77003".
 *   set <set> <query> [options]     a set command and the query whose value it changes. The set's
 *                                   parameters are: the key (keys=N of them, appended to the
 *                                   query: "49020 3 200" changes "49021 3", which must have an
 *                                   entry), for field=arg the field number (within the stored
 *                                   value), then the value; the value's words replace the stored
 *                                   value's words from the first field on (or from field N), the
 *                                   words after them stay. Options:
 *                                     keys=N      N leading parameters pick the entry
 *                                     field=N     write from word N (1-based) of the stored value
 *                                     field=arg   the parameter after the key gives that word
 *                                     add         add the value to the word (moves, steps, hand-wheel)
 *                                     toggle      the value 2 flips the word between 0 and 1
 *                                     min=X max=Y a value outside answers a parameter error; add clamps
 *                                     event       send "$<query> [key] <stored value>" after the change
 *                                   Several set lines may name the same set command; each applies,
 *                                   then one event per changed query is sent. The set answers with
 *                                   its own entry if it has one, else with its id.
 *   button <n> <what> <text>        initial configuration of function key n (0-11): what is name,
 *                                   description, pressed, released or key (the external key)
 *
 * Input file (MICLINK_INPUT): one item per line (ended by a newline), '#' starts a comment line.
 * Lines are played once a receiver is attached; a later link of the same process goes on where
 * the earlier one stopped.
 *   press <n> / release <n>   function key n: runs its pressed / released command
 *   turn <n> <ticks>          hand-wheel (decoder) n (0 X, 1 Y, 2 Z fine, 3 Z coarse) turned by
 *                             ticks (negative for the other way): %{VALUE}% in its move command
 *                             becomes ticks * factor (limited to +-max when max > 0), the move
 *                             command runs, then its stop command
 *   $<event> / !<request>     delivered to the receiver as they stand
 *   set <command>             a command the stand carries out by itself (with its events)
 *   sleep <ms>                wait
 * A configured command that starts with '$' or '!' is delivered to the receiver; any other runs
 * against the stand as if the program had sent it.
 *
 * The display belongs to the panel and is kept as state for the whole process: one brightness,
 * 0..255, that Get/SetMicLinkScreenBrightness read and write; backlight on and off are logged.
 * Button and decoder configuration (12 function keys, 4 hand-wheels), the enable masks and the
 * master id belong to a link; every OpenMicLink reads the stand file afresh. */
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { LINE = 4096, MAXTOK = 256, NBUTTONS = 12, NDECODERS = 4, NSEL = 6, MAXOUT = 32, MAXLINKS = 16 };
enum { SEL_NAME = 1, SEL_PRESSED, SEL_RELEASED, SEL_DESCRIPTION, SEL_EXTERNAL_KEY };
enum { FIELD_ARG = -1 };

typedef int (*receiver_t)(const char *);

typedef struct entry { struct entry *next; char *key, *value; } entry;

typedef struct rule {
    struct rule *next;
    char set[6], query[6];
    int keys, field, add, toggle, event, has_min, has_max;
    double min, max;
} rule;

typedef struct { char *move, *stop; double factor, max; } decoder;

typedef struct {
    pthread_mutex_t lock;
    int stand_ok, master, nmodules, modules[100];
    entry *entries;
    rule *rules;
    char *buttons[NBUTTONS][NSEL];
    decoder decoders[NDECODERS];
    int button_mask, decoder_mask, master_id;
    receiver_t receiver;
    pthread_t input_thread;
    int has_input;
    volatile int stop;
    char input[LINE];
} link_t;

typedef struct { int n; char *s[MAXOUT]; } outbox;

static pthread_mutex_t links_lock = PTHREAD_MUTEX_INITIALIZER, log_lock = PTHREAD_MUTEX_INITIALIZER,
                       input_lock = PTHREAD_MUTEX_INITIALIZER;
static link_t *links[MAXLINKS];
static char input_seen[LINE];
static long input_offset;
static int display_brightness = 200, display_max = 255;

static void log_line(const char *fmt, ...)
{
    const char *name = getenv("MICLINK_LOG");
    char text[LINE];
    va_list ap;
    if (!name || !*name) return;
    va_start(ap, fmt);
    vsnprintf(text, sizeof text, fmt, ap);
    va_end(ap);
    for (char *p = text; *p; p++)
        if (*p == '\n' || *p == '\r') *p = ' ';
    pthread_mutex_lock(&log_lock);
    FILE *f = fopen(name, "a");
    if (f) {
        fprintf(f, "%s\n", text);
        fclose(f);
    }
    pthread_mutex_unlock(&log_lock);
}

static char *dup_str(const char *s) { return strdup(s ? s : ""); }

static void copy_out(char *dst, int cap, const char *src)
{
    if (!dst || cap <= 0) return;
    snprintf(dst, (size_t)cap, "%s", src ? src : "");
}

static void nap(int ms)
{
    struct timespec t = { ms / 1000, (ms % 1000) * 1000000L };
    while (nanosleep(&t, &t) == -1 && errno == EINTR) {}
}

/* Splits a copy of s (in buf) into words; returns their number. */
static int split(const char *s, char *buf, char **tok)
{
    int n = 0;
    snprintf(buf, LINE, "%s", s ? s : "");
    char *save = NULL;
    for (char *p = strtok_r(buf, " \t\r\n", &save); p && n < MAXTOK; p = strtok_r(NULL, " \t\r\n", &save)) tok[n++] = p;
    return n;
}

static void join(char *out, char **tok, int n)
{
    out[0] = 0;
    for (int i = 0; i < n; i++) {
        if (i) strncat(out, " ", LINE - strlen(out) - 1);
        strncat(out, tok[i], LINE - strlen(out) - 1);
    }
}

static int is_id(const char *s)
{
    if (strlen(s) != 5) return 0;
    for (int i = 0; i < 5; i++)
        if (s[i] < '0' || s[i] > '9') return 0;
    return 1;
}

static int is_number(const char *s)
{
    char *end;
    if (!*s) return 0;
    strtod(s, &end);
    return *end == 0;
}

static long long round_ll(double v) { return (long long)(v < 0 ? v - 0.5 : v + 0.5); }

/* The text after the first n words of s. */
static char *skip_words(char *s, int n)
{
    for (int i = 0; i < n; i++) {
        while (*s == ' ' || *s == '\t') s++;
        while (*s && *s != ' ' && *s != '\t') s++;
    }
    return s;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

static entry *find_entry(link_t *l, const char *key)
{
    for (entry *e = l->entries; e; e = e->next)
        if (strcmp(e->key, key) == 0) return e;
    return NULL;
}

static entry *put_entry(link_t *l, const char *key, const char *value)
{
    entry *e = find_entry(l, key);
    if (!e) {
        e = calloc(1, sizeof *e);
        e->key = dup_str(key);
        e->next = l->entries;
        l->entries = e;
    } else
        free(e->value);
    e->value = dup_str(value);
    return e;
}

static int has_module(link_t *l, int id)
{
    for (int i = 0; i < l->nmodules; i++)
        if (l->modules[i] == id) return 1;
    return 0;
}

/* ---- stand file ---- */

static void load_stand(link_t *l, const char *path)
{
    char line[LINE], buf[LINE], *tok[MAXTOK], name[LINE] = "";
    int lineno = 0;
    FILE *f = fopen(path, "r");
    if (!f) {
        fprintf(stderr, "MicLink stand-in: cannot read stand file %s\n", path);
        return;
    }
    while (fgets(line, sizeof line, f)) {
        char *s = trim(line), *eq;
        int n;
        lineno++;
        if (!*s || *s == '#') continue;
        if ((eq = strchr(s, '=')) != NULL && s[0] >= '0' && s[0] <= '9') {
            *eq = 0;
            n = split(s, buf, tok);
            if (n > 0 && is_id(tok[0])) {
                char key[LINE];
                join(key, tok, n);
                put_entry(l, key, trim(eq + 1));
                continue;
            }
        }
        n = split(s, buf, tok);
        if (strcmp(tok[0], "stand") == 0 && n >= 2) {
            snprintf(name, sizeof name, "%s", tok[1]);
        } else if (strcmp(tok[0], "modules") == 0 && n >= 2) {
            for (int i = 1; i < n && l->nmodules < 100; i++) l->modules[l->nmodules++] = atoi(tok[i]);
            l->master = l->modules[0];
        } else if (strcmp(tok[0], "set") == 0 && n >= 3 && is_id(tok[1]) && is_id(tok[2])) {
            rule *r = calloc(1, sizeof *r), **last = &l->rules;
            memcpy(r->set, tok[1], 6);
            memcpy(r->query, tok[2], 6);
            for (int i = 3; i < n; i++) {
                if (strncmp(tok[i], "keys=", 5) == 0) r->keys = atoi(tok[i] + 5);
                else if (strcmp(tok[i], "field=arg") == 0) r->field = FIELD_ARG;
                else if (strncmp(tok[i], "field=", 6) == 0) r->field = atoi(tok[i] + 6);
                else if (strcmp(tok[i], "add") == 0) r->add = 1;
                else if (strcmp(tok[i], "toggle") == 0) r->toggle = 1;
                else if (strcmp(tok[i], "event") == 0) r->event = 1;
                else if (strncmp(tok[i], "min=", 4) == 0) { r->has_min = 1; r->min = atof(tok[i] + 4); }
                else if (strncmp(tok[i], "max=", 4) == 0) { r->has_max = 1; r->max = atof(tok[i] + 4); }
                else fprintf(stderr, "MicLink stand-in: %s:%d: unknown option %s\n", path, lineno, tok[i]);
            }
            while (*last) last = &(*last)->next;
            *last = r;
        } else if (strcmp(tok[0], "button") == 0 && n >= 3) {
            static const char *what[NSEL] = { "", "name", "pressed", "released", "description", "key" };
            int b = atoi(tok[1]), sel = 0;
            for (int i = 1; i < NSEL; i++)
                if (strcmp(tok[2], what[i]) == 0) sel = i;
            if (b >= 0 && b < NBUTTONS && sel) {
                free(l->buttons[b][sel]);
                l->buttons[b][sel] = dup_str(trim(skip_words(s, 3)));
            } else
                fprintf(stderr, "MicLink stand-in: %s:%d: bad button line\n", path, lineno);
        } else
            fprintf(stderr, "MicLink stand-in: %s:%d: not understood\n", path, lineno);
    }
    fclose(f);
    if (l->nmodules > 0) {
        char key[16], list[LINE];
        snprintf(key, sizeof key, "%02d001", l->master);
        snprintf(list, sizeof list, "%s", name);
        for (int i = 0; i < l->nmodules; i++)
            snprintf(list + strlen(list), sizeof list - strlen(list), " %d", l->modules[i]);
        if (!find_entry(l, key)) put_entry(l, key, trim(list));
        l->stand_ok = 1;
    }
}

/* ---- commands ---- */

static void format_number(char *out, double v, int integral)
{
    if (integral) snprintf(out, 64, "%lld", round_ll(v));
    else snprintf(out, 64, "%g", v);
}

/* Applies one set rule; returns 0 when the parameters do not fit it (a parameter error). The
 * entry it changed goes to *target when the rule sends an event. */
static int apply_rule(link_t *l, rule *r, char **par, int np, entry **target)
{
    char key[LINE], buf[LINE], value[LINE], num[64], *f[MAXTOK];
    int idx = r->field > 0 ? r->field - 1 : 0, first = r->keys + (r->field == FIELD_ARG);
    if (np < first + 1 || idx >= MAXTOK - 1) return 0;
    snprintf(key, sizeof key, "%s", r->query);
    for (int i = 0; i < r->keys; i++) snprintf(key + strlen(key), sizeof key - strlen(key), " %s", par[i]);
    if (r->field == FIELD_ARG) {
        if (!is_number(par[r->keys]) || (idx = atoi(par[r->keys]) - 1) < 0 || idx >= MAXTOK - 1) return 0;
    }
    char **val = par + first;
    int nv = np - first;
    int toggling = r->toggle && strcmp(val[0], "2") == 0;
    if (!toggling && (r->add || r->has_min || r->has_max)) {
        if (!is_number(val[0])) return 0;
        double v = atof(val[0]);
        if (!r->add && ((r->has_min && v < r->min) || (r->has_max && v > r->max))) return 0;
    }
    entry *e = find_entry(l, key);
    if (!e && r->keys) return 0;
    if (!e) e = put_entry(l, key, "");
    int nf = split(e->value, buf, f);
    if (r->field == FIELD_ARG && nf > 0 && idx >= nf) return 0;
    while (nf <= idx) f[nf++] = "0";
    if (toggling) {
        f[idx] = strcmp(f[idx], "1") == 0 ? "0" : "1";
    } else if (r->add) {
        double v = atof(f[idx]) + atof(val[0]);
        if (r->has_min && v < r->min) v = r->min;
        if (r->has_max && v > r->max) v = r->max;
        format_number(num, v, !strchr(f[idx], '.') && !strchr(val[0], '.'));
        f[idx] = num;
    } else {
        for (int i = 0; i < nv && idx + i < MAXTOK; i++) f[idx + i] = val[i];
        if (idx + nv > nf) nf = idx + nv > MAXTOK ? MAXTOK : idx + nv;
    }
    join(value, f, nf);
    free(e->value);
    e->value = dup_str(value);
    *target = r->event ? e : NULL;
    return 1;
}

static int known_command(link_t *l, const char *id)
{
    for (entry *e = l->entries; e; e = e->next)
        if (strncmp(e->key, id, 5) == 0 && (e->key[5] == 0 || e->key[5] == ' ')) return 1;
    for (rule *r = l->rules; r; r = r->next)
        if (strcmp(r->set, id) == 0) return 1;
    return 0;
}

/* Runs one command against the stand (the link is locked). Returns 1 ok, 2 error, -1 timeout;
 * the reply goes to reply, the events it causes to out. */
static int execute(link_t *l, const char *cmd, char *reply, outbox *out)
{
    char buf[LINE], key[LINE], *tok[MAXTOK];
    int n = split(cmd, buf, tok), ntargets = 0, rc = 1, matched = 0;
    entry *e = NULL, *targets[MAXOUT];
    log_line("> %s", cmd ? cmd : "");
    reply[0] = 0;
    if (!l->stand_ok || n == 0 || !is_id(tok[0]) || !has_module(l, atoi(tok[0]) / 1000)) {
        log_line("< (timeout)");
        return -1;
    }
    for (rule *r = l->rules; r && rc == 1; r = r->next) {
        entry *target;
        if (strcmp(r->set, tok[0]) != 0) continue;
        matched = 1;
        if (!apply_rule(l, r, tok + 1, n - 1, &target)) {
            snprintf(reply, LINE, "%.2s1%.2s", tok[0], tok[0] + 3);
            rc = 2;
        } else if (target) {
            int seen = 0;
            for (int i = 0; i < ntargets; i++) seen |= targets[i] == target;
            if (!seen && ntargets < MAXOUT) targets[ntargets++] = target;
        }
    }
    if (rc == 1) {
        for (int k = n; k > 0 && !e; k--) {
            join(key, tok, k);
            e = find_entry(l, key);
        }
        if (e) {
            snprintf(reply, LINE, "%s%s%s", e->key, e->value[0] ? " " : "", e->value);
        } else if (matched) {
            snprintf(reply, LINE, "%s", tok[0]);
        } else {
            snprintf(reply, LINE, known_command(l, tok[0]) ? "%.2s1%.2s" : "%.2s998", tok[0], tok[0] + 3);
            rc = 2;
        }
    }
    for (int i = 0; i < ntargets && out->n < MAXOUT; i++) {
        entry *t = targets[i];
        snprintf(key, sizeof key, "$%s%s%s", t->key, t->value[0] ? " " : "", t->value);
        out->s[out->n++] = dup_str(key);
    }
    log_line("< %s", reply);
    return rc;
}

/* Hands the collected events to the receiver (the link is not locked, so the receiver may call
 * back into the library). */
static void deliver(link_t *l, outbox *out)
{
    for (int i = 0; i < out->n; i++) {
        pthread_mutex_lock(&l->lock);
        receiver_t cb = l->receiver;
        pthread_mutex_unlock(&l->lock);
        if (cb) {
            log_line("%c %s", out->s[i][0], out->s[i] + 1);
            cb(out->s[i]);
        } else
            log_line("# no receiver for %s", out->s[i]);
        free(out->s[i]);
    }
    out->n = 0;
}

/* A configured command: '$' and '!' go to the receiver, anything else to the stand. */
static void run_configured(link_t *l, const char *cmd, outbox *out)
{
    char reply[LINE];
    if (!cmd || !*cmd) return;
    if (cmd[0] == '$' || cmd[0] == '!') {
        if (out->n < MAXOUT) out->s[out->n++] = dup_str(cmd);
    } else
        execute(l, cmd, reply, out);
}

/* ---- device input ---- */

static void play(link_t *l, char *line)
{
    char buf[LINE], *tok[MAXTOK], *s = trim(line);
    outbox out = { 0 };
    int n;
    if (!*s || *s == '#') return;
    log_line("# input: %s", s);
    if (*s == '$' || *s == '!') {
        out.s[out.n++] = dup_str(s);
        deliver(l, &out);
        return;
    }
    n = split(s, buf, tok);
    pthread_mutex_lock(&l->lock);
    if ((strcmp(tok[0], "press") == 0 || strcmp(tok[0], "release") == 0) && n == 2) {
        int b = atoi(tok[1]);
        if (b < 0 || b >= NBUTTONS) log_line("# input: no button %d", b);
        else if (!(l->button_mask & (1 << b))) log_line("# input: button %d is disabled", b);
        else run_configured(l, l->buttons[b][tok[0][0] == 'p' ? SEL_PRESSED : SEL_RELEASED], &out);
    } else if (strcmp(tok[0], "turn") == 0 && n == 3) {
        int d = atoi(tok[1]);
        if (d < 0 || d >= NDECODERS || !l->decoders[d].move) log_line("# input: decoder %d is not configured", d);
        else if (!(l->decoder_mask & (1 << d))) log_line("# input: decoder %d is disabled", d);
        else {
            decoder *dc = &l->decoders[d];
            double v = atof(tok[2]) * dc->factor;
            char value[64], cmd[LINE] = "";
            if (dc->max > 0 && (v > dc->max || v < -dc->max)) v = v < 0 ? -dc->max : dc->max;
            snprintf(value, sizeof value, "%lld", round_ll(v));
            for (const char *p = dc->move, *q; *p; p = q + 9) {
                if (!(q = strstr(p, "%{VALUE}%"))) { strncat(cmd, p, sizeof cmd - strlen(cmd) - 1); break; }
                strncat(cmd, p, (size_t)(q - p) < sizeof cmd - strlen(cmd) - 1 ? (size_t)(q - p) : sizeof cmd - strlen(cmd) - 1);
                strncat(cmd, value, sizeof cmd - strlen(cmd) - 1);
            }
            run_configured(l, cmd, &out);
            run_configured(l, dc->stop, &out);
        }
    } else if (strcmp(tok[0], "set") == 0 && n >= 2) {
        char reply[LINE];
        execute(l, trim(skip_words(s, 1)), reply, &out);
    } else if (strcmp(tok[0], "sleep") == 0 && n == 2) {
        pthread_mutex_unlock(&l->lock);
        for (int ms = atoi(tok[1]); ms > 0 && !l->stop; ms -= 50) nap(ms < 50 ? ms : 50);
        return;
    } else
        log_line("# input: not understood");
    pthread_mutex_unlock(&l->lock);
    deliver(l, &out);
}

/* Takes the next complete line of the input file, if there is one. */
static int next_input_line(link_t *l, char *line)
{
    int got = 0;
    pthread_mutex_lock(&input_lock);
    if (strcmp(input_seen, l->input) != 0) {
        snprintf(input_seen, sizeof input_seen, "%s", l->input);
        input_offset = 0;
    }
    FILE *f = fopen(l->input, "r");
    if (f) {
        fseek(f, 0, SEEK_END);
        if (ftell(f) < input_offset) input_offset = 0;
        fseek(f, input_offset, SEEK_SET);
        if (fgets(line, LINE, f)) {
            size_t len = strlen(line);
            if (line[len - 1] == '\n' || len == LINE - 1) {
                input_offset += (long)len;
                got = 1;
            }
        }
        fclose(f);
    }
    pthread_mutex_unlock(&input_lock);
    return got;
}

static void *input_main(void *arg)
{
    link_t *l = arg;
    char line[LINE];
    while (!l->stop) {
        pthread_mutex_lock(&l->lock);
        int attached = l->receiver != NULL;
        pthread_mutex_unlock(&l->lock);
        if (attached && next_input_line(l, line)) play(l, line);
        else nap(50);
    }
    return NULL;
}

/* ---- exports ---- */

static link_t *get_link(void *handle)
{
    link_t *l = NULL;
    pthread_mutex_lock(&links_lock);
    for (int i = 0; i < MAXLINKS && handle; i++)
        if (links[i] == handle) l = links[i];
    pthread_mutex_unlock(&links_lock);
    return l;
}

void *OpenMicLink(const char *name)
{
    link_t *l = calloc(1, sizeof *l);
    const char *stand = getenv("MICLINK_STAND"), *input = getenv("MICLINK_INPUT");
    pthread_mutex_init(&l->lock, NULL);
    l->button_mask = l->decoder_mask = -1;
    if (stand && *stand) load_stand(l, stand);
    l->master_id = l->master;
    log_line("# OpenMicLink %s: %s", name ? name : "", l->stand_ok ? stand : "no stand");
    pthread_mutex_lock(&links_lock);
    for (int i = 0; i < MAXLINKS; i++)
        if (!links[i]) { links[i] = l; break; }
    pthread_mutex_unlock(&links_lock);
    if (input && *input) {
        snprintf(l->input, sizeof l->input, "%s", input);
        l->has_input = pthread_create(&l->input_thread, NULL, input_main, l) == 0;
    }
    return l;
}

int CloseMicLink(void *handle)
{
    link_t *l = get_link(handle);
    if (!l) return 0;
    pthread_mutex_lock(&links_lock);
    for (int i = 0; i < MAXLINKS; i++)
        if (links[i] == l) links[i] = NULL;
    pthread_mutex_unlock(&links_lock);
    l->stop = 1;
    if (l->has_input) pthread_join(l->input_thread, NULL);
    log_line("# CloseMicLink");
    while (l->entries) { entry *e = l->entries; l->entries = e->next; free(e->key); free(e->value); free(e); }
    while (l->rules) { rule *r = l->rules; l->rules = r->next; free(r); }
    for (int b = 0; b < NBUTTONS; b++)
        for (int s = 0; s < NSEL; s++) free(l->buttons[b][s]);
    for (int d = 0; d < NDECODERS; d++) { free(l->decoders[d].move); free(l->decoders[d].stop); }
    pthread_mutex_destroy(&l->lock);
    free(l);
    return 1;
}

int SendReceiveMicLink(void *handle, const char *cmd, char *buf, int capacity, int timeout_ms)
{
    link_t *l = get_link(handle);
    char reply[LINE] = "";
    outbox out = { 0 };
    int rc = -1;
    (void)timeout_ms;
    if (l) {
        pthread_mutex_lock(&l->lock);
        rc = execute(l, cmd, reply, &out);
        pthread_mutex_unlock(&l->lock);
        deliver(l, &out);
    }
    copy_out(buf, capacity, reply);
    return rc;
}

int SendMicLink(void *handle, const char *cmd)
{
    char reply[LINE];
    return SendReceiveMicLink(handle, cmd, reply, sizeof reply, 0) == -1 ? 0 : 1;
}

int AttachMicLinkReceiver(void *handle, receiver_t cb)
{
    link_t *l = get_link(handle);
    if (!l) return 0;
    pthread_mutex_lock(&l->lock);
    l->receiver = cb;
    pthread_mutex_unlock(&l->lock);
    return 1;
}

int IsMicLinkConnected(void *handle)
{
    link_t *l = get_link(handle);
    return l && l->stand_ok ? 1 : 0;
}

int IsMicLinkIrqRunning(void *handle) { return IsMicLinkConnected(handle); }

int TestMicLink(void *handle, int value) { return get_link(handle) ? value : 0; }

int GetMicLinkVersion(char *buf, int capacity)
{
    copy_out(buf, capacity, "MicLink stand-in 1.0 (simulated stand)");
    return 1;
}

int EnumMicLinks(char *buf, int capacity)
{
    copy_out(buf, capacity, "*");
    return 1;
}

int LogMicLink(const char *s)
{
    log_line("# %s", s ? s : "");
    return 1;
}

int NumMicLinkDecoders(void *handle) { return get_link(handle) ? NDECODERS : 0; }

int NumMicLinkButtons(void *handle) { return get_link(handle) ? NBUTTONS : 0; }

int ConfigureMicLinkDecoder2(void *handle, int index, const char *move, const char *stop, double factor, double max)
{
    link_t *l = get_link(handle);
    if (!l || index < 0 || index >= NDECODERS) return 0;
    pthread_mutex_lock(&l->lock);
    decoder *d = &l->decoders[index];
    free(d->move);
    free(d->stop);
    d->move = dup_str(move);
    d->stop = dup_str(stop);
    d->factor = factor;
    d->max = max;
    pthread_mutex_unlock(&l->lock);
    log_line("# decoder %d: move \"%s\" stop \"%s\" factor %g max %g", index, d->move, d->stop, factor, max);
    return 1;
}

int ConfigureMicLinkDecoder(void *handle, int index, const char *move, const char *stop, double factor)
{
    return ConfigureMicLinkDecoder2(handle, index, move, stop, factor, -1);
}

int ConfigureMicLinkButtonData(void *handle, int sel, int index, const char *value)
{
    link_t *l = get_link(handle);
    if (!l || index < 0 || index >= NBUTTONS || sel < SEL_NAME || sel >= NSEL) return 0;
    pthread_mutex_lock(&l->lock);
    free(l->buttons[index][sel]);
    l->buttons[index][sel] = dup_str(value);
    pthread_mutex_unlock(&l->lock);
    return 1;
}

int GetMicLinkButtonConfigData(void *handle, int sel, int index, char *buf, int capacity)
{
    link_t *l = get_link(handle);
    if (!l || index < 0 || index >= NBUTTONS || sel < SEL_NAME || sel >= NSEL) {
        copy_out(buf, capacity, "");
        return 0;
    }
    pthread_mutex_lock(&l->lock);
    copy_out(buf, capacity, l->buttons[index][sel]);
    pthread_mutex_unlock(&l->lock);
    return 1;
}

int ConfigureMicLinkButton(void *handle, int index, const char *pressed, const char *released)
{
    return ConfigureMicLinkButtonData(handle, SEL_PRESSED, index, pressed)
        && ConfigureMicLinkButtonData(handle, SEL_RELEASED, index, released);
}

int GetMicLinkButtonConfig(void *handle, int index, char *pressed, int capacity_pressed, char *released, int capacity_released)
{
    return GetMicLinkButtonConfigData(handle, SEL_PRESSED, index, pressed, capacity_pressed)
        && GetMicLinkButtonConfigData(handle, SEL_RELEASED, index, released, capacity_released);
}

int FlushMicLinkButtonConfig(void *handle)
{
    if (!get_link(handle)) return 0;
    log_line("# button configuration flushed");
    return 1;
}

int GetMicLinkMasterId(void *handle)
{
    link_t *l = get_link(handle);
    return l ? l->master_id : 0;
}

int SetMicLinkMasterId(void *handle, int id)
{
    link_t *l = get_link(handle);
    if (!l) return 0;
    l->master_id = id;
    return 1;
}

int EnableMicLinkButtons(void *handle, int mask)
{
    link_t *l = get_link(handle);
    if (!l) return 0;
    l->button_mask = mask;
    log_line("# buttons enabled 0x%x", (unsigned)mask);
    return 1;
}

int EnableMicLinkDecoders(void *handle, int mask)
{
    link_t *l = get_link(handle);
    if (!l) return 0;
    l->decoder_mask = mask;
    log_line("# decoders enabled 0x%x", (unsigned)mask);
    return 1;
}

int GetMicLinkButtonsEnableMask(void *handle)
{
    link_t *l = get_link(handle);
    return l ? l->button_mask : 0;
}

int GetMicLinkDecodersEnableMask(void *handle)
{
    link_t *l = get_link(handle);
    return l ? l->decoder_mask : 0;
}

int GetMicLinkScreenBrightness(void *handle) { (void)handle; return display_brightness; }

int SetMicLinkScreenBrightness(void *handle, int value)
{
    (void)handle;
    display_brightness = value < 0 ? 0 : value > display_max ? display_max : value;
    log_line("# display brightness %d", display_brightness);
    return 1;
}

int GetDisplayMaxContrast(void *handle) { (void)handle; return display_max; }

int BacklightOn(void *handle)
{
    (void)handle;
    log_line("# backlight on");
    return 1;
}

int BacklightOff(void *handle)
{
    (void)handle;
    log_line("# backlight off");
    return 1;
}

int IsI2CAvailable(void *handle) { (void)handle; return 1; }
