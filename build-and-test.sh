#!/bin/sh
# Builds every project into bin/ and runs the tests under Mono in a virtual display.
set -e
cd "$(dirname "$0")"
dotnet build Quatania.sln -nologo -v q
RUNNER=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe)
export MONO_IOMAP=all MONO_HELP_VIEWER="$PWD/stubs/HelpViewer/helpviewer.sh"
xvfb-run -a mono "$RUNNER" bin/Quatania.Tests.dll -noshadow "$@"
