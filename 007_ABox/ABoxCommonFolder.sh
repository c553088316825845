#!/bin/bash
# Lays out ABox's part of the Windows common folder that WINDOWS_COMMON_FOLDER names (see WindowsCommonFolder.sh
# beside this script):
# - the bus definitions of the data monitoring: CBusInfoFile lists the folder "\XINJE\XNET\modules\ABox\BusInfo" of
#   the common documents folder: on Linux ONE folder whose name holds the '\'. It loads each file with
#   XmlDocument.Load, which reads the path as a URI and so turns each '\' into '/': the same files go to
#   XINJE/XNET/modules/ABox/BusInfo/ there too. The XML files of BusInfo/ beside this script go to both places;
# - the working folders of com0com's programs (setupc.exe, com2tcp.exe), which VirtualSerialPort names below the
#   X-Net folder (config.ini's serverPath, the common folder itself): "\modules\ABox\element\VCom_x64" (VCom_x86)
#   and "\modules\ABox\element\VirtualSerialPort"; Mono turns the '\' of a working folder into '/'.
# Usage: bash ABoxCommonFolder.sh FOLDER
set -e
folder=${1:?usage: bash ABoxCommonFolder.sh FOLDER}
bin=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$folder/\\XINJE\\XNET\\modules\\ABox\\BusInfo" "$folder/XINJE/XNET/modules/ABox/BusInfo"
cp "$bin"/BusInfo/*.xml "$folder/\\XINJE\\XNET\\modules\\ABox\\BusInfo/"
cp "$bin"/BusInfo/*.xml "$folder/XINJE/XNET/modules/ABox/BusInfo/"
mkdir -p "$folder/modules/ABox/element/VCom_x64" "$folder/modules/ABox/element/VCom_x86" \
         "$folder/modules/ABox/element/VirtualSerialPort"
