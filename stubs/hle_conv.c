/* STAND-IN for hle_conv.dll, the native converter of Hole Editor 1 documents (melteNor/HE2/IO/Hle.cs).
 * The real converter and the on-disk .hle layout cannot be had here. Instead of converting,
 * hle_Doc2Zsl and hle_Zsl2Doc copy the file byte for byte: a .hle written by this stand-in is
 * the program's own stream-list (zsl) file. Found through the dllmap in App.config (Mono).
 * Both return 0 on success, nonzero when a file cannot be read or written, as Hle.cs expects. */
#include <stdio.h>

static int copy_file(const char *src, const char *dest)
{
	char buf[65536];
	size_t n;
	int rc = 0;
	FILE *in = fopen(src, "rb"), *out;
	if (!in) return 1;
	out = fopen(dest, "wb");
	if (!out) { fclose(in); return 2; }
	while ((n = fread(buf, 1, sizeof buf, in)) > 0)
		if (fwrite(buf, 1, n, out) != n) { rc = 3; break; }
	if (ferror(in)) rc = 4;
	fclose(in);
	if (fclose(out) != 0) rc = 3;
	return rc;
}

int hle_Doc2Zsl(const char *srcfile, const char *destfile) { return copy_file(srcfile, destfile); }
int hle_Zsl2Doc(const char *srcfile, const char *destfile) { return copy_file(srcfile, destfile); }
