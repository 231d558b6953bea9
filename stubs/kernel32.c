/* Stand-in for two kernel32.dll calls of PathOptions.GetKey (Windows API) under Mono on Linux.
 * Mono finds it through the <dllmap> for kernel32.dll in App.config (HoleEditor2.exe.config);
 * HoleEditor2.csproj builds it as libkernel32.so beside the program.
 * Each drive name stands for the root file system "/": the volume serial is the file system id
 * (statvfs f_fsid, low 32 bits), the sizes are statvfs's. */
#include <string.h>
#include <sys/statvfs.h>

static void copy_str(char *dst, int len, const char *src)
{
	if (dst == 0 || len <= 0) return;
	strncpy(dst, src, len - 1);
	dst[len - 1] = 0;
}

int GetVolumeInformation(const char *drive, char *volumeName, int volumeNameLen,
	int *serial, int *maxNameLen, int *flags, char *fsName, int fsNameLen)
{
	struct statvfs st;
	if (statvfs("/", &st) != 0) return 0;
	copy_str(volumeName, volumeNameLen, "");
	copy_str(fsName, fsNameLen, "");
	if (serial) *serial = (int)(unsigned int)st.f_fsid;
	if (maxNameLen) *maxNameLen = (int)st.f_namemax;
	if (flags) *flags = 0;
	return 1;
}

int GetDiskFreeSpaceEx(const char *drive, long long *freeForUser, long long *total, long long *freeBytes)
{
	struct statvfs st;
	if (statvfs("/", &st) != 0) return 0;
	if (freeForUser) *freeForUser = (long long)st.f_bavail * st.f_frsize;
	if (total) *total = (long long)st.f_blocks * st.f_frsize;
	if (freeBytes) *freeBytes = (long long)st.f_bfree * st.f_frsize;
	return 1;
}
