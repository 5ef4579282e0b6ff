#!/usr/bin/env bash
# Builds everything and runs all the tests, on a fresh machine too (as root).
set -e
cd "$(dirname "$0")/.."
. scripts/services.sh
dotnet build restaurant.sln
dotnet test restaurant.sln --no-build
