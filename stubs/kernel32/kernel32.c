/* Stand-in for Windows' kernel32.dll: the drive functions 002_wrapper imports, over POSIX paths
   (mount points). The folder in XPBURN_RECORDER is the CD recorder stand-in's drive. */
#include <errno.h>
#include <limits.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>

static __thread int last_error;

/* Copies path without trailing backslashes (002 appends "\" to drive names) */
static const char *clean(const char *path, char *buf)
{
	size_t n = strlen(path);
	if (n >= PATH_MAX)
		n = PATH_MAX - 1;
	memcpy(buf, path, n);
	while (n > 1 && buf[n - 1] == '\\')
		n--;
	buf[n] = 0;
	return buf;
}

static int fail(void)
{
	last_error = errno == ENOENT ? 3 /* ERROR_PATH_NOT_FOUND */ : errno;
	return 0;
}

/* DRIVE_CDROM (5) for the recorder's folder, DRIVE_FIXED (3) for other folders,
   DRIVE_NO_ROOT_DIR (1) when missing */
uint32_t GetDriveType(const char *root)
{
	char buf[PATH_MAX], real[PATH_MAX], rec[PATH_MAX];
	const char *recorder = getenv("XPBURN_RECORDER");
	struct stat st;
	if (root == NULL || realpath(clean(root, buf), real) == NULL || stat(real, &st) != 0 || !S_ISDIR(st.st_mode))
		return 1;
	if (recorder != NULL && realpath(recorder, rec) != NULL && strcmp(rec, real) == 0)
		return 5;
	return 3;
}

uint32_t GetDiskFreeSpaceEx(const char *dir, uint64_t *freeToCaller, uint64_t *total, uint64_t *totalFree)
{
	char buf[PATH_MAX];
	struct statvfs vfs;
	if (statvfs(clean(dir, buf), &vfs) != 0)
		return fail();
	*freeToCaller = (uint64_t)vfs.f_bavail * vfs.f_frsize;
	*total = (uint64_t)vfs.f_blocks * vfs.f_frsize;
	*totalFree = (uint64_t)vfs.f_bfree * vfs.f_frsize;
	return 1;
}

/* Mount points carry no volume label: the name is empty, the serial is the file system id */
int64_t GetVolumeInformation(const char *root, char *name, uint32_t nameSize, uint32_t *serial,
	uint32_t *maxComponent, uint32_t *flags, char *fsName, uint32_t fsNameSize)
{
	char buf[PATH_MAX];
	struct statvfs vfs;
	if (statvfs(clean(root, buf), &vfs) != 0)
		return fail();
	if (nameSize > 0)
		name[0] = 0;
	if (fsNameSize > 0)
		fsName[0] = 0;
	*serial = (uint32_t)vfs.f_fsid;
	*maxComponent = (uint32_t)vfs.f_namemax;
	*flags = 0;
	return 1;
}

int GetLastError(void)
{
	return last_error;
}
