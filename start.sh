#!/bin/bash
# Builds WcpLite and starts it under Mono with the stand-ins from stubs/: the office server
# (on the port settings.xml names, stopped when the program ends), the phone, SMS and composer.
set -e
cd "$(dirname "$0")"
dotnet build src/WcpLite.csproj -nologo -v:q
dotnet build stubs/OfficeServer/OfficeServer.csproj -nologo -v:q
export MONO_IOMAP=all
mkdir -p /WCP /Windows
[ -f /WCP/settings.xml ] || cp src/WcpLite/settings.xml /WCP/
cp src/bin/Debug/net48/phone.dll /Windows/Phone.dll
export PATH="$PWD/stubs/device:$PATH"
SERVER_DATA="${WCP_SERVER_DATA:-$HOME/.wcp-office-server}"
[ -d "$SERVER_DATA" ] || cp -r stubs/OfficeServer/data "$SERVER_DATA"
PORT=$(sed -n 's/.*port="\([0-9]*\)".*/\1/p' /WCP/settings.xml)
mono stubs/OfficeServer/bin/Debug/net48/OfficeServer.exe "$PORT" "$SERVER_DATA" &
trap "kill $!" EXIT
mono src/bin/Debug/net48/WcpLite.exe
