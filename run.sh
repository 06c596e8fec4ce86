#!/bin/bash
# Start, stop and test the site.
#   ./run.sh start   build if needed, create the database from the schema when it is missing, and
#                    serve the site on http://127.0.0.1:8080 and the partner stand-in on :5656
#   ./run.sh stop    stop what start started
#   ./run.sh test    build, start on a fresh database, run the tests, stop
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/run
SITE=$ROOT/NormeVo.Web
PARTNERS=$ROOT/stubs/partners

start() {
    [ -f "$SITE/bin/NormeVo.Web.dll" ] || dotnet build "$ROOT/NormeVo.slnx"
    [ -f "$SITE/App_Data/normevo.db" ] || sqlite3 "$SITE/App_Data/normevo.db" < "$SITE/App_Data/schema.sql"
    mkdir -p "$RUN/nginx/logs"
    cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx/logs/error.log;
events { worker_connections 256; }
http {
    access_log $RUN/nginx/logs/access.log;
    client_body_temp_path $RUN/nginx/body;
    fastcgi_temp_path $RUN/nginx/fastcgi;
    proxy_temp_path $RUN/nginx/proxy;
    uwsgi_temp_path $RUN/nginx/uwsgi;
    scgi_temp_path $RUN/nginx/scgi;
    include /etc/nginx/mime.types;
    $(server 8080 "$SITE" 9081)
    $(server 5656 "$PARTNERS" 9082 'rewrite ^/search\.htm$ /search.ashx last;')
}
CONF
    cd "$RUN"
    http_proxy=http://127.0.0.1:5656 no_proxy=127.0.0.1,localhost \
        setsid fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:9081 > "$RUN/site.log" 2>&1 &
    echo $! > "$RUN/site.pid"
    setsid fastcgi-mono-server4 /applications=/:"$PARTNERS" /socket=tcp:127.0.0.1:9082 > "$RUN/partners.log" 2>&1 &
    echo $! > "$RUN/partners.pid"
    nginx -c "$RUN/nginx.conf" -p "$RUN/nginx"
    for url in http://127.0.0.1:8080/task.aspx http://127.0.0.1:5656/top/router.ashx; do
        for i in $(seq 1 120); do
            code=$(curl -s -o /dev/null -w '%{http_code}' "$url" || true)
            [ "$code" != 000 ] && [ "$code" != 502 ] && break
            sleep 1
        done
    done
    echo "site on http://127.0.0.1:8080, partner stand-in on http://127.0.0.1:5656"
}

# one nginx server: ASP.NET files to fastcgi-mono-server4, folders to their default.aspx
server() {
    cat <<CONF
server {
        listen 127.0.0.1:$1;
        root $2;
        index default.aspx;
        $4
        location ~ /(App_Data|bin|obj)/ { deny all; }
        location ~ \.(config|cs|csproj|sql|db)$ { deny all; }
        location ~ \.(aspx|ashx|asmx|axd)$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$3;
        }
    }
CONF
}

stop() {
    [ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
    for p in site partners; do
        if [ -f "$RUN/$p.pid" ]; then
            pid=$(cat "$RUN/$p.pid")
            kill -- -"$pid" 2>/dev/null || true
            while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
            rm -f "$RUN/$p.pid"
        fi
    done
    rm -f "$RUN/nginx.pid"
}

case "$1" in
    start) start ;;
    stop) stop ;;
    test)
        dotnet build "$ROOT/NormeVo.slnx"
        stop
        rm -f "$SITE/App_Data/normevo.db" "$SITE/install/install_lock.txt" "$PARTNERS"/App_Data/*.txt "$PARTNERS"/App_Data/trades.xml
        start
        trap stop EXIT
        dotnet test "$ROOT/tests/NormeVo.Tests.csproj"
        ;;
    *) echo "usage: $0 start|stop|test"; exit 2 ;;
esac
