/*
 * Stand-in for the Windows shell32 function SHGetSpecialFolderPath, which the tool set calls
 * through DllImport("shell32.dll") for its common folders (CSIDL_COMMON_DOCUMENTS,
 * CSIDL_COMMON_APPDATA). Built as libshell32.so beside the binaries, where Mono finds it.
 *
 * Every folder asked for is the one named by the environment variable WINDOWS_COMMON_FOLDER,
 * reported with a closing '/': the code joins Windows paths to it ("\PELTARO\XNET\Serial.ini"),
 * so its files lie in that folder under names that hold the '\'.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define MAX_PATH 260

int SHGetSpecialFolderPath(void *hwndOwner, char *path, int folder, int create)
{
    const char *common = getenv("WINDOWS_COMMON_FOLDER");
    path[0] = 0;
    if (common == NULL || *common == 0 || strlen(common) + 2 > MAX_PATH) return 0;
    snprintf(path, MAX_PATH, "%s%s", common, common[strlen(common) - 1] == '/' ? "" : "/");
    if (create) mkdir(common, 0777);
    return 1;
}
