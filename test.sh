#!/usr/bin/env bash
# Builds the program, its stand-ins and the tests, then runs every test under Mono in a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Gartavo.Tests/Gartavo.Tests.csproj -v q -nologo
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
out=tests/Gartavo.Tests/bin/Debug/net48
status=0
rm -f "$out/results.xml"
MONO_IOMAP=all xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    "$out/Gartavo.Tests.dll" -noshadow -parallel none -xml "$out/results.xml" "$@" || status=$?
python3 - "$out/results.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $status
