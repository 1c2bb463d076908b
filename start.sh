#!/usr/bin/env bash
# Starts the TraceApi stand-in on 127.0.0.1 and the app's host with it as the HTTP proxy for the
# two trace services. The host reads its input lines from standard input (type, or pipe them in).
set -e
cd "$(dirname "$0")"
port=${TRACEAPI_PORT:-5080}
dotnet build -v q -nologo stubs/TraceApi >/dev/null
dotnet build -v q -nologo stubs/Host >/dev/null
dotnet stubs/TraceApi/bin/Debug/net10.0/TraceApi.dll --urls "http://127.0.0.1:$port" >/dev/null &
api=$!
trap 'kill $api' EXIT
until (echo >"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do kill -0 $api; sleep 0.2; done
http_proxy="http://127.0.0.1:$port" dotnet stubs/Host/bin/Debug/net10.0/Host.dll
