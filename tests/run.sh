#!/usr/bin/env bash
# Installs what is missing (Debian, as root), starts and loads the replacement database, builds
# and runs every test under a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v mariadbd >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth mariadb-server
fi
bash stubs/db/start.sh
xvfb-run -a dotnet test Subiekt_excel_import.sln
