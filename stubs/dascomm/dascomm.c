/*
 * Stand-in for dascomm.DLL, the attendance clock maker's Windows driver, which KQUtil calls.
 * No clock or serial port is here: a handle holds the clock's state in memory. Its records are
 * the lines of the text file named by the environment variable DASCOMM_RECORDS, read when the
 * port is opened. Each call answers 1 for done, 0 for failed or nothing more.
 * Built with: gcc -shared -fPIC -o dascomm.DLL dascomm.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define LINE_SIZE 256

typedef struct {
    char time[LINE_SIZE];   /* set by Set_NodeTime; "" while none was set */
    char (*records)[LINE_SIZE];
    int count;
    int current;            /* index of the record last written or stepped to */
    char path[LINE_SIZE];   /* the records file, "" when there is none */
} Clock;

static void empty_records(Clock *clock)
{
    free(clock->records);
    clock->records = NULL;
    clock->count = 0;
    clock->current = -1;
    if (clock->path[0] != '\0') {
        FILE *file = fopen(clock->path, "w");
        if (file != NULL)
            fclose(file);
    }
}

void *OpenComm(int port)
{
    Clock *clock;
    const char *path = getenv("DASCOMM_RECORDS");
    char line[LINE_SIZE];
    FILE *file;

    if (port < 1)
        return NULL;
    clock = calloc(1, sizeof(Clock));
    clock->current = -1;
    if (path != NULL && (file = fopen(path, "r")) != NULL) {
        snprintf(clock->path, LINE_SIZE, "%s", path);
        while (fgets(line, LINE_SIZE, file) != NULL) {
            line[strcspn(line, "\r\n")] = '\0';
            clock->records = realloc(clock->records, (clock->count + 1) * sizeof *clock->records);
            strcpy(clock->records[clock->count++], line);
        }
        fclose(file);
    }
    return clock;
}

int CloseComm(void *handle)
{
    if (handle == NULL)
        return 0;
    free(((Clock *)handle)->records);
    free(handle);
    return 1;
}

int Hand_Shake_N(void *handle, int node)
{
    return handle != NULL;
}

int Set_NodeTime(void *handle, const char *datetime)
{
    if (handle == NULL)
        return 0;
    snprintf(((Clock *)handle)->time, LINE_SIZE, "%s", datetime);
    return 1;
}

int Get_NodeTime(void *handle, char *datetime)
{
    Clock *clock = handle;
    time_t now = time(NULL);

    if (clock == NULL)
        return 0;
    if (clock->time[0] != '\0')
        strcpy(datetime, clock->time);
    else
        strftime(datetime, LINE_SIZE, "%Y-%m-%d %H:%M:%S", localtime(&now));
    return 1;
}

int GetNextRecord(void *handle)
{
    Clock *clock = handle;

    if (clock == NULL || clock->current + 1 >= clock->count)
        return 0;
    clock->current++;
    return 1;
}

int Get_Next_Record(void *handle, int *node, char *record)
{
    if (!GetNextRecord(handle))
        return 0;
    strcpy(record, ((Clock *)handle)->records[((Clock *)handle)->current]);
    return 1;
}

int Get_Curr_Record(void *handle, int *node, char *record)
{
    if (handle == NULL)
        return 0;
    ((Clock *)handle)->current = -1;
    return Get_Next_Record(handle, node, record);
}

int GetRecord(void *handle)
{
    return handle == NULL ? 0 : ((Clock *)handle)->count;
}

int Empty_Record(void *handle, int node)
{
    if (handle == NULL)
        return 0;
    empty_records(handle);
    return 1;
}

int Clear_All_Data(void *handle)
{
    if (handle == NULL)
        return 0;
    empty_records(handle);
    ((Clock *)handle)->time[0] = '\0';
    return 1;
}
