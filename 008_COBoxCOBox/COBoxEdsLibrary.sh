#!/bin/bash
# Lays out COBox's EDS library in the Windows common folder that WINDOWS_COMMON_FOLDER names (see
# WindowsCommonFolder.sh beside this script): COBox lists the folder "\XINJE\XNET\modules\COBox\DeviceEds\"
# of the common documents folder, so on Linux it is ONE folder whose name holds the '\'. The EDS files
# beside this script (DeviceEds/) go into it; EDS files already there (added by the user) stay.
# Usage: bash COBoxEdsLibrary.sh FOLDER
set -e
folder=${1:?usage: bash COBoxEdsLibrary.sh FOLDER}
bin=$(cd "$(dirname "$0")" && pwd)
library="$folder/\\XINJE\\XNET\\modules\\COBox\\DeviceEds\\"
mkdir -p "$library"
cp "$bin"/DeviceEds/*.eds "$library/"
