#!/bin/bash
# Starts the switch stand-in, builds the program and runs it as a user does, one case a job.
cd "$(dirname "$0")/.."
port=$((20000 + RANDOM % 20000))
log=$(mktemp)
python3 stubs/device.py $port >$log &
stub=$!
trap 'kill $stub' EXIT
dotnet build src -nologo -v q >/dev/null || exit 1
pass=0 fail=0
run() { out=$(dotnet run --project src --no-build -- "$@" 2>&1); }
t() { if [ "$2" = "$3" ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL $1: got '$2', want '$3'"; fi; }
run a1 127.0.0.1:$port 1; t on "$out|$(tail -1 $log)" '{"seq": 1, "error": 0}|a1 on'
run a1 127.0.0.1:$port 0; t off "$(tail -1 $log)" 'a1 off'
run a1 127.0.0.1:$port 2; t value "$out|$(wc -l <$log)" 'on/off must be 0 or 1|2'
run a1 127.0.0.1:$port; t count "$out|$(wc -l <$log)" '|2'
run a1 127.0.0.1:1 1; t failure "$out" 'Connection refused (127.0.0.1:1)'
echo "$pass passed, $fail failed"
[ $fail = 0 ]
