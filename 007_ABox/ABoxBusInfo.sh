#!/bin/bash
# Lays out ABox's bus definitions in the Windows common folder that WINDOWS_COMMON_FOLDER names (see
# WindowsCommonFolder.sh beside this script). CBusInfoFile lists the folder "\XINJE\XNET\modules\ABox\BusInfo"
# of the common documents folder: on Linux ONE folder whose name holds the '\'. It loads each file with
# XmlDocument.Load, which reads the path as a URI and so turns each '\' into '/': the same files go to
# XINJE/XNET/modules/ABox/BusInfo/ there too. The XML files of BusInfo/ beside this script go to both places.
# Usage: bash ABoxBusInfo.sh FOLDER
set -e
folder=${1:?usage: bash ABoxBusInfo.sh FOLDER}
bin=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$folder/\\XINJE\\XNET\\modules\\ABox\\BusInfo" "$folder/XINJE/XNET/modules/ABox/BusInfo"
cp "$bin"/BusInfo/*.xml "$folder/\\XINJE\\XNET\\modules\\ABox\\BusInfo/"
cp "$bin"/BusInfo/*.xml "$folder/XINJE/XNET/modules/ABox/BusInfo/"
