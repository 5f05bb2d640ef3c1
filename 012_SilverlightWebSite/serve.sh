#!/usr/bin/env bash
# Serves the site (012_SilverlightWebSite/src, built first with dotnet build) on http://127.0.0.1:PORT/:
# nginx passes every request to Mono's fastcgi-mono-server4 on PORT+1. Stops both when stopped.
set -euo pipefail
port=${1:-8080}
site=$(cd "$(dirname "$0")/src" && pwd)
scratch=$(mktemp -d)
mkdir -p "$scratch/tmp"
cat > "$scratch/nginx.conf" <<EOF
daemon off;
pid $scratch/nginx.pid;
error_log $scratch/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $scratch/body;
    fastcgi_temp_path $scratch/fastcgi;
    proxy_temp_path $scratch/proxy;
    uwsgi_temp_path $scratch/uwsgi;
    scgi_temp_path $scratch/scgi;
    server {
        listen 127.0.0.1:$port;
        root $site;
        index Default.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
EOF
TMPDIR=$scratch/tmp fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:$((port + 1)) &
mono=$!
nginx -c "$scratch/nginx.conf" -p "$scratch" &
nginx=$!
trap 'kill $mono $nginx 2>/dev/null; wait; rm -rf "$scratch"' EXIT
trap 'exit 143' TERM INT
wait -n
