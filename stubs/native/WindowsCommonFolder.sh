#!/bin/bash
# Lays out the folder that the Windows API stand-in (libshell32.so, libkernel32.so) reports for the
# Windows common folders, i.e. the folder that WINDOWS_COMMON_FOLDER names:
# - each file under WindowsCommon/ beside this script goes there under its Windows path
#   (WindowsCommon/PELTARO/XNET/Serial.ini -> "FOLDER/\PELTARO\XNET\Serial.ini");
# - "\PELTARO\XNET\config.ini" names FOLDER as serverPath, X_Net_Windows as serverName, and
#   FOLDER/X_Net_Windows links to the X-Net server stand-in beside this script (if it is there): XNet starts
#   "FOLDER/\X_Net_Windows", and Mono turns the '\' of a program's path into '/'.
# Usage: bash WindowsCommonFolder.sh FOLDER
set -e
folder=${1:?usage: bash WindowsCommonFolder.sh FOLDER}
bin=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$folder"
folder=$(cd "$folder" && pwd)
(cd "$bin/WindowsCommon" && find . -type f) | while read -r file; do
  cp "$bin/WindowsCommon/$file" "$folder/\\$(echo "${file#./}" | tr / '\\')"
done
printf '[common]\r\nserverPath=%s/\r\nserverName=X_Net_Windows\r\n' "$folder" > "$folder/\\PELTARO\\XNET\\config.ini"
if [ -e "$bin/X_Net_Windows" ]; then ln -sfn "$bin/X_Net_Windows" "$folder/X_Net_Windows"; fi
