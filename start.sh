#!/bin/sh
# Builds Pocket Alarm and starts it under Mono on the current DISPLAY, with the stand-ins of stubs/.
set -e
cd "$(dirname "$0")"
dotnet build PocketAlarm.csproj -c Release -nologo -v q
export MONO_IOMAP=all
# X input methods are not safe with the splash screen's own UI thread.
export MONO_WINFORMS_XIM_STYLE=disabled
export ALSA_CONFIG_PATH="/usr/share/alsa/alsa.conf:$PWD/stubs/asoundrc"
exec mono bin/Release/net48/PocketAlarm.exe
