#!/usr/bin/env bash
# Builds the program and its tests, then runs every test class under Mono (in Xvfb when there is no display).
set -eu
cd "$(dirname "$0")/.."
out=tests/bin/Debug/net48
if [ "${1:-}" != --built ]; then
  dotnet build tests/Tests.csproj -nologo -v q
  # The runner is run from the test output, so that Application.ExecutablePath is the folder that
  # holds the program's files (report templates, unit names).
  cp -u ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* $out/
  [ -n "${DISPLAY:-}" ] || exec xvfb-run -a bash "$0" --built "$@"
else
  shift
fi
export MONO_IOMAP=all
# Mono's libgdiplus (6.1) now and then frees a font twice when fonts are deleted (double free in
# GdipDeleteFont), and Mono aborts; its crash report can hang, so it is cut short (no-gdb-backtrace)
# and each run is killed after 300 s. Each class runs in its own process, and a run that dies by a
# signal rather than failing a test goes again.
# Mono keeps the file dialogs' last folder in ~/.mono/mwf_config, and a dialog whose last folder has
# since been deleted hangs: each run has a home of its own.
export MONO_DEBUG=no-gdb-backtrace
run() {
  local rc home
  for try in 1 2 3; do
    rc=0
    home=$(mktemp -d)
    HOME=$home timeout -s KILL 300 mono $out/xunit.console.exe $out/Settlement10x.Tests.dll -parallel none "$@" || rc=$?
    rm -rf "$home"
    [ $rc -lt 124 ] && return $rc
    echo "Mono died (exit $rc), not a test: running again" >&2
  done
  return $rc
}
if [ $# -gt 0 ]; then run "$@"; exit; fi
status=0
for class in $(sed -n 's/^public class \([A-Za-z]*Tests\)$/\1/p' tests/*.cs); do
  run -class $class || status=1
done
exit $status
