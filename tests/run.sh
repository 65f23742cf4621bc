#!/usr/bin/env bash
# Builds the tests and runs them with xunit's console runner under Mono and a virtual X server.
# Needs the Debian packages mono-complete xvfb xauth gcc libx11-dev, the .NET SDK, and the
# stand-ins that stubs/setup-services.sh starts. Arguments go to the runner (e.g. -method NAME).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/Fennedor.Windows.Tests/Fennedor.Windows.Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
timeout 1200 xvfb-run -a -s "-screen 0 1400x900x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/Fennedor.Windows.Tests/bin/Debug/net48/Fennedor.Windows.Tests.dll -noappdomain -parallel none "$@"
