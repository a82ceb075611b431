#!/usr/bin/env bash
# Builds the service, starts it on a fresh database and checks each job of ../shared/JOBS.md over HTTP.
cd "$(dirname "$0")/.." || exit 1
dotnet build src -nologo -v q || exit 1
rm -rf src/App_Data
api=http://127.0.0.1:8080/api
start() {
    fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:9000 >/dev/null 2>&1 & fcgi=$!
    for i in $(seq 60); do curl -sf $api/Supplier/1 >/dev/null && return; sleep 1; done
}
nginx -p "$PWD" -c nginx.conf 2>/dev/null & web=$!
trap 'kill $fcgi $web' EXIT
start
passed=0 failed=0
ok() { if [ $? -eq 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi; }
get() { curl -s -w ' %{http_code}' "$@" | tr -d ' \n'; }
today=$(date +%F) before=$(date -d '-10 days' +%F)

curl -s $api/Supplier/1 | sed -n 2p | grep -qx '  "Id": 1,'; ok "answers are indented JSON"
get -i -H 'Accept: application/xml' $api/Supplier/1 | grep -q 'Content-Type:application/json.*{"Id":1,'; ok "XML asked for, JSON given"

get $api/Suppliers/PagingSuppliers/1/1 | grep -qx "\[{\"Id\":1,\"Name\":\"SupplierA\",\"AddedDate\":\"${before}T00:00:00\",\"Products\":null}\]200"; ok "SupplierA seeded, first page"
get $api/Suppliers/PagingSuppliers/2/1 | grep -qx '\[{"Id":2,"Name":"SupplierB",[^]]*}\]200'; ok "second page"
get $api/Suppliers/PagingSuppliers/0/1 | grep -qx '\[{"Id":1,"Name":"SupplierA",[^]]*}\]200'; ok "page 0 gives the first page"

get $api/Supplier/2 | grep -qx "{\"Id\":2,\"Name\":\"SupplierB\",\"AddedDate\":\"${today}T00:00:00\",\"Products\":null}200"; ok "SupplierB seeded, one supplier"
get $api/Supplier/3 | grep -qx 'null200'; ok "unknown id gives null"
get $api/Supplier/ | grep -q '400$'; ok "no id gives 400"

sqlite3 src/App_Data/SupplierDB.sqlite "INSERT INTO Products (ProductName, Supplier_Id) VALUES ('Bolt', 2);
    INSERT INTO Suppliers (Name, AddedDate) VALUES ('SupplierC', '2000-01-01 00:00:00')"
get $api/Suppliers | grep -q '"Name":"SupplierA",[^]]*"Products":\[\].*"Name":"SupplierB",.*"ProductName":"Bolt"'; ok "suppliers with their products"
get $api/Suppliers/asc | grep -q 'SupplierC.*SupplierA.*SupplierB'; ok "asc"
get $api/Suppliers/desc | grep -q 'SupplierB.*SupplierA.*SupplierC'; ok "desc"

kill $fcgi; wait $fcgi
start
get $api/Suppliers | grep -q '"ProductName":"Bolt"'; ok "a restart keeps the data"

echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
