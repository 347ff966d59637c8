#!/usr/bin/env bash
# Builds the program and its tests, then runs every test under Mono (in Xvfb when there is no display).
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -nologo -v q
export MONO_IOMAP=all
# The runner is run from the test output, so that Application.ExecutablePath is the folder that
# holds the program's files (report templates, unit names).
out=tests/bin/Debug/net48
cp -u ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* $out/
runner=$out/xunit.console.exe
if [ -n "${DISPLAY:-}" ]; then
  mono "$runner" tests/bin/Debug/net48/Settlement10x.Tests.dll -parallel none "$@"
else
  xvfb-run -a mono "$runner" tests/bin/Debug/net48/Settlement10x.Tests.dll -parallel none "$@"
fi
