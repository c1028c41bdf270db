#!/usr/bin/env bash
# Installs what is missing, builds everything and runs the tests under Xvfb with a window manager.
set -euo pipefail
cd "$(dirname "$0")"
packages="gcc mono-devel libmono-system-windows-forms4.0-cil libmono-system-runtime-serialization-formatters-soap4.0-cil libmp3lame0 lame xvfb xauth openbox"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi
dotnet build tests/RadioRecorder.Tests/RadioRecorder.Tests.csproj -nologo -v quiet
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1024x768x24" bash -c "openbox >/dev/null 2>&1 & sleep 1; mono '$runner' tests/RadioRecorder.Tests/bin/Debug/net48/RadioRecorder.Tests.dll -parallel none -noshadow" | tee /tmp/radiorecorder-tests.log
