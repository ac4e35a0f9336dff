#!/usr/bin/env bash
# Starts the store API stand-in in the background and the phone stand-in against it;
# the API stops when the phone ends.
set -euo pipefail
cd "$(dirname "$0")/.."
endereco=http://127.0.0.1:5080
dotnet build lorsaRa.sln -v q --nologo >/dev/null
dotnet stubs/LojaApi/bin/Debug/net10.0/LojaApi.dll --urls "$endereco" &
api=$!
trap 'kill $api' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; do sleep 0.2; done
dotnet stubs/Telefone/bin/Debug/net10.0/Telefone.dll "$endereco"
