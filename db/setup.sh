#!/usr/bin/env bash
# Installs what the project needs from Debian (the packages given as arguments besides Mono and
# MariaDB), starts MariaDB and loads db/schema.sql afresh.
set -euo pipefail
packages=(mono-complete mariadb-server "$@")
if ! dpkg -s "${packages[@]}" >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${packages[@]}"
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb < "$(dirname "$0")/schema.sql"
