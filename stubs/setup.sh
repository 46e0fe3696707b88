#!/usr/bin/env bash
# Stand-in setup, run as root: points the client's seven server host names at the local server
# stand-in (stubs/Server). Makes a local CA and a server certificate for the host names, makes
# the system and Mono trust the CA, and maps the names to 127.0.0.1 in /etc/hosts.
# Idempotent: the certificates are made once per machine, in /var/lib/dorrorel-stand-in.
set -euo pipefail
certs=/var/lib/dorrorel-stand-in
hosts="chat-server.example messenger-server.example groupportal.example groupservice.example groupchat.example gameportal.example profile-hub.example"
mkdir -p "$certs"

if [ ! -f "$certs/server.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Dorrorel stand-in CA" \
    -keyout "$certs/ca.key" -out "$certs/ca.pem" 2>/dev/null
  san=""
  for h in $hosts; do san="$san,DNS:$h,DNS:www.$h"; done
  openssl req -newkey rsa:2048 -nodes -subj "/CN=www.messenger-server.example" \
    -keyout "$certs/server.key" -out "$certs/server.csr" 2>/dev/null
  printf 'subjectAltName=%s\nextendedKeyUsage=serverAuth\n' "${san#,}" > "$certs/server.ext"
  openssl x509 -req -in "$certs/server.csr" -CA "$certs/ca.pem" -CAkey "$certs/ca.key" -CAcreateserial \
    -days 3650 -extfile "$certs/server.ext" -out "$certs/server.pem" 2>/dev/null
fi

# Debian's ca-certificates-mono hook copies the system's CAs into Mono's store.
cp "$certs/ca.pem" /usr/local/share/ca-certificates/dorrorel-stand-in-ca.crt
update-ca-certificates >/dev/null 2>&1 || update-ca-certificates
cert-sync --quiet /etc/ssl/certs/ca-certificates.crt

line="127.0.0.1"
for h in $hosts; do line="$line $h www.$h"; done
grep -v "messenger-server.example" /etc/hosts > /tmp/hosts.dorrorel || true
echo "$line" >> /tmp/hosts.dorrorel
cat /tmp/hosts.dorrorel > /etc/hosts
