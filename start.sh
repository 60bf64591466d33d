#!/usr/bin/env bash
# Starts one of the programs: bash start.sh countdown | danmaku
# Has Mono trust the stand-in image host's certificate, starts the stand-in server when it is not
# running, and runs the program from its output folder under the current display, with its working
# directory (Voice.data, Set.data, D:) beside it.
set -euo pipefail
cd "$(dirname "$0")"
case "${1:-}" in
  countdown) dir=001_part/src; exe=抖音倒计时.exe ;;
  danmaku) dir=002_part/src; exe=抖音弹幕姬.exe ;;
  *) echo "usage: bash start.sh countdown|danmaku" >&2; exit 2 ;;
esac
dotnet build "$dir" -v q -nologo > /dev/null
cert-sync --user "$(python3 stubs/server/server.py --cert)" > /dev/null
if ! (exec 3<>/dev/tcp/127.0.0.1/18080) 2>/dev/null; then
  python3 stubs/server/server.py > /tmp/standin-server.log 2>&1 &
  sleep 1
fi
cd "$dir/bin/Debug/net48"
mkdir -p D:
MONO_IOMAP=all exec mono "$exe"
