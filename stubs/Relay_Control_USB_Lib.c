/*
 * Stand-in for the USB relay board and its vendor library Relay_Control_USB_Lib.dll, which this
 * machine lacks. It is not the vendor's code: it holds the exports that Demo's DllImport lines
 * call, built as libRelay_Control_USB_Lib.so.
 * The attached boards come from the environment variable RELAY_USB_BOARDS, read at each
 * LoadDevices call: entries separated by ';', each vendor_id:product_id:version:vendor:product:serial.
 * A triggered relay is written as one line to standard error.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static uint8_t *buffer = NULL;
static int board_count = 0;
static char serials[256][64];
static int open_board = -1;

uint32_t Version(void)
{
  return 1u << 24 | 2u << 16 | 3u << 8 | 4u;
}

static void put_word(uint8_t **p, unsigned value)
{
  *(*p)++ = (uint8_t)(value >> 8);
  *(*p)++ = (uint8_t)value;
}

static void put_string(uint8_t **p, const char *s)
{
  size_t len = strlen(s);
  put_word(p, (unsigned)len);
  memcpy(*p, s, len);
  *p += len;
}

int LoadDevices(uint8_t **data, int *size)
{
  const char *env = getenv("RELAY_USB_BOARDS");
  char *list, *entry, *rest;
  uint8_t *p;

  board_count = 0;
  if (env == NULL || *env == '\0') return 0;
  list = strdup(env);
  free(buffer);
  /* A record takes its text and 14 bytes of words and lengths; at most 256 are listed. */
  buffer = malloc(strlen(env) + 14 * 256);
  p = buffer;
  for (entry = strtok_r(list, ";", &rest); entry != NULL && board_count < 256;
       entry = strtok_r(NULL, ";", &rest))
  {
    char *field[6] = { "", "", "", "", "", "" };
    int i;
    for (i = 0; i < 6 && entry != NULL; i++) field[i] = strsep(&entry, ":");
    put_word(&p, (unsigned)board_count);
    for (i = 0; i < 3; i++) put_word(&p, (unsigned)strtoul(field[i], NULL, 0));
    for (i = 3; i < 6; i++) put_string(&p, field[i]);
    snprintf(serials[board_count++], sizeof serials[0], "%s", field[5]);
  }
  free(list);
  *data = buffer;
  *size = (int)(p - buffer);
  return board_count > 0;
}

int OpenDevice(uint32_t index)
{
  if (index >= (uint32_t)board_count) return 0;
  open_board = (int)index;
  return 1;
}

void CloseDevice(void)
{
  open_board = -1;
}

int Trigger_Relay(uint32_t relay, uint32_t duration)
{
  if (open_board < 0 || relay > 16) return 0;
  fprintf(stderr, "board %s: relay %u (0 = all) for %u ms\n", serials[open_board], relay, duration);
  return 1;
}
