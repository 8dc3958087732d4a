#!/usr/bin/env bash
# Builds PSoC1term and the stand-ins in stubs/, starts the stand-in board on COM3 in the working
# folder (the first argument, else the current folder) and the program there.
set -e
top=$(cd "$(dirname "$0")" && pwd)
dotnet build -v q "$top/src" && dotnet build -v q "$top/stubs/PSoC1Device"
gcc -shared -fPIC -o "$top/stubs/modemlines.so" "$top/stubs/modemlines.c" -ldl
cd "${1:-.}"
# Mono's file dialog opens on the desktop folder and fails where that does not exist.
export XDG_DESKTOP_DIR="${XDG_DESKTOP_DIR:-$PWD}"
mono "$top/stubs/PSoC1Device/bin/Debug/net48/PSoC1Device.exe" COM3 written.txt &
board=$!
trap 'kill $board' EXIT
sleep 1
LD_PRELOAD="$top/stubs/modemlines.so" mono "$top/src/bin/Debug/net48/PSoC1term.exe"
