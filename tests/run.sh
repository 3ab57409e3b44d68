#!/usr/bin/env bash
# Builds everything and runs the xunit tests under Mono; prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build Backup.sln --artifacts-path artifacts -nologo -v q || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mono "$runner" artifacts/bin/Tests/debug/Tests.dll -noshadow -appdomains denied | tee artifacts/tests.log
status=${PIPESTATUS[0]}
awk '/Total:/ { gsub(",", ""); t=$3; e=$5; f=$7; s=$9; print (t-e-f-s) " passed, " (e+f) " failed, " s " skipped" }' artifacts/tests.log
exit $status
