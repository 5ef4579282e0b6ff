#!/usr/bin/env bash
# Starts the print server as its users run it: the SQL Server stand-in on the database file named
# (ps.db by default) at 127.0.0.1,1433, the KitchenPrinter PDF printer, and ps.exe on the display.
set -e
cd "$(dirname "$0")/.."
. scripts/services.sh
dotnet build 002_ps/src/ps.csproj -v q -nologo
python3 stubs/sqlserver/tds_server.py "$(realpath "${1:-ps.db}")" 1433 &
trap 'kill $!' EXIT
sleep 1
cd 002_ps/src/bin/Debug/net48
mono ps.exe
