#!/usr/bin/env bash
# The project's commands:
#   ./run.sh test           builds everything and runs the tests
#   ./run.sh start [remove] starts MariaDB, the backup service stand-in and the host stand-in with the plug-in
# Both install what is missing (mono-devel, mariadb-server, xvfb) and start MariaDB on 127.0.0.1 in .mariadb/.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
DB_DIR=$ROOT/.mariadb
DB_PORT=${CYSAVEX_DB_PORT:-3317}
DB_USER=cysavex
DB_PASSWORD=cysavex-pass
SCRIPT_GUID=d9586a6e-c91e-11e6-bb0c-005056a23078
SERVICE_URL=http://127.0.0.1:${CYSAVEX_SERVICE_PORT:-5080}/
# The plug-in looks its tables up in information_schema without naming the database, as on the host's server,
# where it sees one database: each user here sees only its own (controlcenter for the start, one cysavex_test_* at a time
# for the tests, each of which drops its database when it ends).
SERVER="Server=127.0.0.1;Port=$DB_PORT;Password=$DB_PASSWORD"

install_missing() {
  local need=()
  command -v mono >/dev/null || need+=(mono-devel)
  command -v mariadbd >/dev/null || need+=(mariadb-server mariadb-client)
  command -v xvfb-run >/dev/null || need+=(xvfb xauth)
  if ((${#need[@]})); then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
  fi
}

start_db() {
  mkdir -p "$DB_DIR"
  local me; me=$(id -un)
  if ! mariadb-admin --socket="$DB_DIR/mysqld.sock" -uroot ping >/dev/null 2>&1; then
    if [ ! -d "$DB_DIR/data/mysql" ]; then
      mariadb-install-db --no-defaults --user="$me" --datadir="$DB_DIR/data" --auth-root-authentication-method=socket >"$DB_DIR/install.log" 2>&1
    fi
    mariadbd --no-defaults --user="$me" --datadir="$DB_DIR/data" --socket="$DB_DIR/mysqld.sock" --pid-file="$DB_DIR/mysqld.pid" \
      --port="$DB_PORT" --bind-address=127.0.0.1 --lower-case-table-names=1 --log-error="$DB_DIR/error.log" >>"$DB_DIR/error.log" 2>&1 &
    for _ in $(seq 60); do
      mariadb-admin --socket="$DB_DIR/mysqld.sock" -uroot ping >/dev/null 2>&1 && break
      sleep 1
    done
  fi
  mariadb --socket="$DB_DIR/mysqld.sock" -uroot <<SQL
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
GRANT ALL PRIVILEGES ON controlcenter.* TO '$DB_USER'@'127.0.0.1';
CREATE USER IF NOT EXISTS '${DB_USER}_test'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
GRANT ALL PRIVILEGES ON \`cysavex\\_test\\_%\`.* TO '${DB_USER}_test'@'127.0.0.1';
CREATE DATABASE IF NOT EXISTS controlcenter;
SQL
}

case "${1:-}" in
  test)
    install_missing
    start_db
    dotnet build CysaVex.slnx
    CONTROLCENTER_DB="$SERVER;User ID=${DB_USER}_test" xvfb-run -a dotnet test CysaVex.slnx --no-build
    ;;
  start)
    install_missing
    start_db
    dotnet build CysaVex.slnx
    # The host's tables, and the download-and-install script that the plug-in's Install looks up.
    mariadb --socket="$DB_DIR/mysqld.sock" -uroot controlcenter <stubs/ControlCenter/host-tables.sql
    mariadb --socket="$DB_DIR/mysqld.sock" -uroot controlcenter -e "INSERT INTO lt_scripts (ScriptGuid, ScriptName)
      SELECT '$SCRIPT_GUID', 'Download and install the backup agent' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM lt_scripts WHERE ScriptGuid = '$SCRIPT_GUID')"
    mono stubs/BackupService/bin/Debug/net48/BackupService.exe stubs/BackupService/accounts.json "$SERVICE_URL" &
    service=$!
    trap 'kill $service 2>/dev/null' EXIT
    export CYSAVEX_ENDPOINT=$SERVICE_URL
    export CONTROLCENTER_DB="$SERVER;User ID=$DB_USER;Database=controlcenter"
    export CONTROLCENTER_PLUGIN=$ROOT/src/bin/Debug/net48/CysaVex.dll
    host=(mono stubs/ControlCenter/bin/Debug/net48/ControlCenter.exe ${2:-})
    if [ -z "${DISPLAY:-}" ]; then xvfb-run -a "${host[@]}"; else "${host[@]}"; fi
    ;;
  *)
    echo "usage: ./run.sh test | start [remove]" >&2
    exit 2
    ;;
esac
