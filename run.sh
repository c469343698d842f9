#!/bin/bash
# Starts the whole site in the foreground: builds if needed, then the SQL Server stand-in,
# the SMTP server, fastcgi-mono-server4 and nginx, all on 127.0.0.1. Ctrl-C stops them all.
# Settings: PORT (web, 8080), SQL_PORT (14330), SMTP_PORT (2525), FCGI_PORT (9000),
# DATA_DIR (./data: the site's web root copy, its database files and logs).
set -e
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${PORT:-8080}; SQL_PORT=${SQL_PORT:-14330}; SMTP_PORT=${SMTP_PORT:-2525}; FCGI_PORT=${FCGI_PORT:-9000}
DATA=$(mkdir -p "${DATA_DIR:-$ROOT/data}" && cd "${DATA_DIR:-$ROOT/data}" && pwd)

if [ ! -f site/bin/TalvoRio.dll ] || [ ! -f stubs/SqlServer/bin/SqlServerStub.exe ] ||
   [ -n "$(find */src stubs db -newer site/bin/TalvoRio.dll -type f 2>/dev/null | head -1)" ]; then
	dotnet build QuaroLin.slnx -nologo -v q
fi

# The web root is copied into the data folder, so each data folder is a site of its own.
mkdir -p "$DATA/www" "$DATA/db" "$DATA/nginx"
cp -ru site/. "$DATA/www/"

pids=()
stop() { trap - EXIT INT TERM; kill "${pids[@]}" 2>/dev/null; wait; }
trap stop EXIT INT TERM

mono stubs/SqlServer/bin/SqlServerStub.exe "$SQL_PORT" "$DATA/db" > "$DATA/sqlserver.log" 2>&1 &
pids+=($!)
/usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$SMTP_PORT" > "$DATA/mail.log" 2>&1 &
pids+=($!)
MONO_IOMAP=all fastcgi-mono-server4 --socket="tcp:127.0.0.1:$FCGI_PORT" --applications="/:$DATA/www" \
	> "$DATA/fastcgi.log" 2>&1 &
pids+=($!)

cat > "$DATA/nginx/nginx.conf" <<CONF
daemon off;
user root;
worker_processes 1;
pid $DATA/nginx/nginx.pid;
error_log $DATA/nginx/error.log;
events { worker_connections 256; }
http {
	access_log off;
	client_max_body_size 50m;
	client_body_temp_path $DATA/nginx/body;
	fastcgi_temp_path $DATA/nginx/fastcgi;
	proxy_temp_path $DATA/nginx/proxy;
	server {
		listen 127.0.0.1:$PORT;
		root $DATA/www;
		index index.aspx;
		charset utf-8;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_index index.aspx;
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
CONF
nginx -p "$DATA/nginx" -c "$DATA/nginx/nginx.conf" &
pids+=($!)

echo "QuaroLin is running at http://127.0.0.1:$PORT/  (SQL Server stand-in on $SQL_PORT, SMTP on $SMTP_PORT; data in $DATA)"
wait -n
