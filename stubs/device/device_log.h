/* Shared by the stand-ins for the handheld's phone.dll and sms.dll: records what the
   program asked the device to do, on stdout and as a line in the log file named by
   WCP_DEVICE_LOG (default /tmp/wcp-device.log). */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

/* Writes a UTF-16 string of at most len units (or up to its NUL) as UTF-8. */
static void put_utf16(FILE *f, const uint16_t *s, size_t len)
{
	for (size_t i = 0; i < len && s[i]; i++) {
		unsigned c = s[i];
		if (c < 0x80) fputc(c, f);
		else if (c < 0x800) { fputc(0xC0 | (c >> 6), f); fputc(0x80 | (c & 0x3F), f); }
		else { fputc(0xE0 | (c >> 12), f); fputc(0x80 | ((c >> 6) & 0x3F), f); fputc(0x80 | (c & 0x3F), f); }
	}
}

/* Records "<what> <number>" and, where text is given, ": <text>". */
static void device_record(const char *what, const uint16_t *number, const uint16_t *text, size_t text_len)
{
	const char *path = getenv("WCP_DEVICE_LOG");
	FILE *outs[2] = { stdout, fopen(path ? path : "/tmp/wcp-device.log", "a") };
	for (int i = 0; i < 2; i++) {
		if (!outs[i]) continue;
		fprintf(outs[i], "%s ", what);
		put_utf16(outs[i], number, (size_t)-1);
		if (text) { fputs(": ", outs[i]); put_utf16(outs[i], text, text_len); }
		fputc('\n', outs[i]);
		fflush(outs[i]);
	}
	if (outs[1]) fclose(outs[1]);
}
