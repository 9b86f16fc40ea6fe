#!/usr/bin/env bash
# Starts the program with its device stand-in, the broadcast address pointed at 127.0.0.1.
# Under a machine without a display: xvfb-run -a ./start.sh
set -euo pipefail
cd "$(dirname "$0")"
./db/create.sh
dotnet build Gartavo.csproj -v q -nologo
dotnet build stubs/Devices/Devices.csproj -v q -nologo
run="$PWD/run"
mkdir -p "$run/face-in" "$run/FacePictures"
mono stubs/Devices/bin/Debug/net48/Devices.exe \
    --terminal 2 127.0.0.2 T2-0001 --terminal 3 127.0.0.3 T3-0002 --loong 00:1A:2B:3C:4D:5E \
    --face 127.0.0.5 34567 admin 123456 "$run/face-in" alice,bob &
devices=$!
trap 'kill $devices 2>/dev/null' EXIT
bin=bin/Debug/net48
sed -e 's|<value>255.255.255.255</value>|<value>127.0.0.1</value>|' \
    -e "s|<value>FacePictures</value>|<value>$run/FacePictures</value>|" \
    App.config > "$bin/Gartavo.exe.config"
MONO_IOMAP=all mono "$bin/Gartavo.exe"
