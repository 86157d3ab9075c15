#!/bin/bash
# Builds every project into bin/ and runs the tests under Mono in a virtual display, one test class
# per process: the dialogs, the CAD stand-in's drawing and the native stand-ins are process-wide.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Quatania.sln -nologo -v q
# the runner is copied into tools/: the programs under test write beside their start folder
mkdir -p tools
cp -r "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" tools/
RUNNER=tools/net48/xunit.console.exe
export MONO_IOMAP=all MONO_HELP_VIEWER="$PWD/stubs/HelpViewer/helpviewer.sh"
classi=$(sed -n 's/^ *public class \(Part[A-Za-z0-9]*Tests\).*/\1/p' tests/Quatania.Tests/*.cs | sort)
: > bin/TestResult.txt
rc=0
for c in $classi; do
  echo "== $c"
  timeout 600 xvfb-run -a mono "$RUNNER" bin/Quatania.Tests.dll -noshadow -class "Quatania.Tests.$c" "$@" > bin/TestClass.txt 2>&1 || { rc=1; echo "$c: FAILED (exit $?)" | tee -a bin/TestResult.txt; }
  grep -E "\[FAIL\]|Total:" bin/TestClass.txt | tee -a bin/TestResult.txt || true
  grep -q "\[FAIL\]" bin/TestClass.txt && cat bin/TestClass.txt
done
awk '/Total: [0-9]+, Errors/ { gsub(",", ""); t += $3; f += $5 + $7; s += $9 }
  /: FAILED/ { f++ }
  END { printf "xunit: %d passed, %d failed, %d skipped\n", t - f - s, f, s }' bin/TestResult.txt
exit $rc
