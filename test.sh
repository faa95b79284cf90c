#!/usr/bin/env bash
# Installs and starts what the tests need, loads the schema, builds everything and runs every test.
set -euo pipefail
cd "$(dirname "$0")"
db/setup.sh
dotnet test oSo.slnx
