#!/bin/bash
# Builds every project into bin/ and runs the tests under Mono in a virtual display.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Quatania.sln -nologo -v q
# the runner is copied into tools/: the programs under test write beside their start folder
mkdir -p tools
cp -r "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" tools/
RUNNER=tools/net48/xunit.console.exe
export MONO_IOMAP=all MONO_HELP_VIEWER="$PWD/stubs/HelpViewer/helpviewer.sh"
set +e
xvfb-run -a mono "$RUNNER" bin/Quatania.Tests.dll -noshadow "$@" | tee bin/TestResult.txt
rc=$?
set -e
awk '/Total: [0-9]+, Errors/ { gsub(",", ""); t = $3; e = $5; f = $7; s = $9;
  printf "xunit: %d passed, %d failed, %d skipped\n", t - e - f - s, e + f, s }' bin/TestResult.txt
exit $rc
