#!/usr/bin/env bash
# Stand-in for the FENNEDOR service's backend (service, mail host, proxy), which cannot be had: as root
# on Debian, makes a local CA and certificate, builds and starts stubs/FennedorService, dovecot +
# postfix and tinyproxy. Idempotent: a second run restarts everything cleanly.
set -euo pipefail
HERE=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
STATE=${FENNEDOR_SERVICE_STATE:-/var/lib/fennedor-service}  # service state, passwd-file, service.log
S=/var/lib/fennedor-stubs; TLS=$S/tls                        # CA, certificate, configs and logs
D=mailvault.example; MAILDIR=/var/mail/vhosts
NAMES="api.$D api-qa.$D api-staging.$D api-test.$D smtp.$D smtp.qa.$D smtp.staging.$D smtp.test.$D"
die() { echo "setup-services: ERROR: $*" >&2; exit 1; }
[ "$(id -u)" = 0 ] || die "run as root"
# free_port PORT NAME: ends (by pid) an old instance, the processes named NAME listening on PORT.
free_port() {
    local p i
    for p in $(fuser -n tcp "$1" 2>/dev/null); do grep -qa -- "$2" /proc/"$p"/cmdline 2>/dev/null && kill "$p" || true; done
    for i in $(seq 50); do fuser -s -n tcp "$1" 2>/dev/null || return 0; sleep 0.2; done
    die "port $1 is in use: $(fuser -v -n tcp "$1" 2>&1)"
}

# 1. Packages
PKGS="openssl ca-certificates ca-certificates-mono curl dovecot-imapd dovecot-lmtpd postfix tinyproxy psmisc"
MISSING=$(for p in $PKGS; do dpkg-query -W -f='${Status}\n' "$p" 2>/dev/null | grep -q "ok installed" || echo "$p"; done)
if [ -n "$MISSING" ]; then
    echo "== Installing" $MISSING
    echo "postfix postfix/main_mailer_type select No configuration" | debconf-set-selections
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq && apt-get install -y -qq -o Dpkg::Options::=--force-confold $MISSING >/dev/null
fi

# 2. Host names on loopback
ADD=$(for n in $NAMES; do awk -v n="$n" '$1=="127.0.0.1"{for(i=2;i<=NF;i++)if($i==n)f=1}END{exit !f}' /etc/hosts || printf ' %s' "$n"; done)
[ -z "$ADD" ] || echo "127.0.0.1$ADD" >>/etc/hosts

# 3. Local CA (kept between runs), server certificate for all names; system and Mono trust the CA
mkdir -p "$TLS" && chmod 755 "$S" "$TLS" && cd "$TLS"
if ! { [ -s ca.key ] && openssl x509 -checkend 604800 -noout -in ca.crt >/dev/null 2>&1; }; then
    openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -keyout ca.key -out ca.crt 2>/dev/null \
        -subj "/O=FENNEDOR stand-in/CN=FENNEDOR stand-in CA $(hostname) $(date +%s)" -addext "basicConstraints=critical,CA:TRUE"
fi
SAN=$(for n in $NAMES; do printf 'DNS:%s,' "$n"; done)DNS:localhost
( umask 077; openssl req -new -newkey rsa:2048 -nodes -keyout server.key -subj "/CN=api.$D" 2>/dev/null |
  openssl x509 -req -sha256 -days 825 -CA ca.crt -CAkey ca.key -CAcreateserial -out server.crt 2>/dev/null \
      -extfile <(printf 'subjectAltName=%s\nextendedKeyUsage=serverAuth\n' "$SAN") )
chmod 644 server.crt ca.crt
openssl verify -CAfile ca.crt server.crt >/dev/null || die "the server certificate does not verify"
cp ca.crt /usr/local/share/ca-certificates/fennedor-stand-in-ca.crt
update-ca-certificates >/dev/null 2>&1 || die "update-ca-certificates failed"
in_mono() { grep -qsF "$(sed -n 2p ca.crt)" /usr/share/.mono/new-certs/Trust/"$(openssl x509 -noout -subject_hash -in ca.crt)".*; }
in_mono || cert-sync --quiet ca.crt >/dev/null 2>&1 || true
in_mono || die "the CA is not in Mono's store /usr/share/.mono/new-certs/Trust"
cd "$HERE"

# 4. The FENNEDOR service
mkdir -p "$STATE"
echo "== Building the FENNEDOR service stand-in"
( cd FennedorService && DOTNET_NOLOGO=1 dotnet build -c Release -nologo -v q >"$S/build.log" 2>&1 ) ||
    { tail -30 "$S/build.log"; die "dotnet build failed ($S/build.log)"; }
mcs -nologo -out:"$S/FENNEDOR-Setup.exe" installer/Setup.cs || die "building the installer stand-in failed"
free_port 443 FennedorService
FENNEDOR_SERVICE_STATE=$STATE FENNEDOR_TLS_CERT=$TLS/server.crt FENNEDOR_TLS_KEY=$TLS/server.key DOTNET_NOLOGO=1 \
    setsid nohup dotnet FennedorService/bin/Release/net10.0/FennedorService.dll >>"$STATE/service.log" 2>&1 </dev/null &
echo $! >"$STATE/service.pid"
URL=https://api.$D/api/fennedor
for i in $(seq 120); do
    curl -fsS --cacert "$TLS/ca.crt" "$URL/session" >/dev/null 2>&1 && break
    kill -0 $! 2>/dev/null || { tail -20 "$STATE/service.log"; die "the service exited ($STATE/service.log)"; }
    [ "$i" -lt 120 ] || die "no answer from $URL/session ($STATE/service.log)"; sleep 0.5
done

# 5. Mail host: dovecot (IMAP, LMTP and SASL for postfix) and postfix (SMTP)
id vmail >/dev/null 2>&1 || useradd -r -U -d $MAILDIR -s /usr/sbin/nologin vmail
mkdir -p $MAILDIR && chown vmail:vmail $MAILDIR
[ -e "$STATE/passwd" ] || install -m 644 /dev/null "$STATE/passwd"
echo "outside@$D:{PLAIN}outside::::::" >$S/outside.passwd
blk() { echo "$1 {"; shift; printf '%s\n' "$@"; echo "}"; }  # a dovecot config block
sock() { blk "unix_listener /var/spool/postfix/private/$1" "mode = $2" "user = postfix" "group = postfix"; }
cat >$S/dovecot.conf <<EOF
# Stand-in mail host for the FENNEDOR service, written by stubs/setup-services.sh.
protocols = imap lmtp
listen = 127.0.0.1
log_path = $S/dovecot.log
ssl = yes
ssl_cert = <$TLS/server.crt
ssl_key = <$TLS/server.key
ssl_dh = </usr/share/dovecot/dh.pem
disable_plaintext_auth = yes
auth_mechanisms = plain login
first_valid_uid = $(id -u vmail)
mail_location = maildir:$MAILDIR/%d/%n
$(for f in "$STATE/passwd" $S/outside.passwd; do blk passdb "driver = passwd-file" "args = scheme=PLAIN username_format=%Lu $f"; done)
$(blk userdb "driver = static" "args = uid=vmail gid=vmail home=$MAILDIR/%d/%n")
namespace inbox {
inbox = yes
$(blk "mailbox INBOX" "auto = subscribe"; for m in Sent Drafts Trash Junk; do blk "mailbox $m" "special_use = \\$m" "auto = subscribe"; done)
}
service imap-login {
$(blk "inet_listener imap" "port = 143"; blk "inet_listener imaps" "port = 993" "ssl = yes")
}
$(blk "service lmtp" "$(sock dovecot-lmtp 0600)"; blk "service auth" "$(sock auth 0660)")
$(blk "protocol lmtp" "postmaster_address = postmaster@$D")
EOF
free_port 993 dovecot; free_port 143 dovecot
dovecot -c $S/dovecot.conf </dev/null >>$S/dovecot.log 2>&1 || die "dovecot did not start ($S/dovecot.log)"

printf '# Stand-in mail host: mail to other domains goes to outside@%s.\n!/@mailvault\\.example$/ outside@%s\n' $D $D >$S/postfix-outside.regexp
printf '# Stand-in mail host: every %s address (LMTP refuses unknown users).\n/@mailvault\\.example$/ OK\n' $D >$S/postfix-mailboxes.regexp
cat >/etc/postfix/main.cf <<EOF
# Stand-in mail host for the FENNEDOR service, written by stubs/setup-services.sh.
compatibility_level = 3.6
myhostname = smtp.$D
mydestination =
inet_interfaces = 127.0.0.1
inet_protocols = ipv4
alias_maps =
maillog_file = $S/postfix.log
virtual_mailbox_domains = $D
virtual_mailbox_maps = regexp:$S/postfix-mailboxes.regexp
virtual_alias_maps = regexp:$S/postfix-outside.regexp
virtual_alias_domains =
virtual_transport = lmtp:unix:private/dovecot-lmtp
smtpd_tls_cert_file = $TLS/server.crt
smtpd_tls_key_file = $TLS/server.key
smtpd_tls_security_level = may
smtpd_tls_auth_only = yes
smtpd_sasl_type = dovecot
smtpd_sasl_path = private/auth
smtpd_relay_restrictions = permit_sasl_authenticated, reject_unauth_destination
EOF
postconf -M "submission/inet=submission inet n - n - - smtpd" "submissions/inet=submissions inet n - n - - smtpd"
AUTH=permit_sasl_authenticated,reject
for o in smtpd_sasl_auth_enable=yes smtpd_client_restrictions=$AUTH smtpd_relay_restrictions=$AUTH smtpd_recipient_restrictions=$AUTH; do
    postconf -P "submission/inet/$o" "submissions/inet/$o"
done
postconf -P submission/inet/smtpd_tls_security_level=encrypt submissions/inet/smtpd_tls_wrappermode=yes
postconf -F '*/*/chroot = n'
postfix status >/dev/null 2>&1 && postfix stop >/dev/null 2>&1 || true
for p in 25 587 465; do free_port $p postfix; done
postfix start </dev/null >>$S/postfix.log 2>&1 || die "postfix did not start ($S/postfix.log)"

# 6. Authenticating HTTP proxy
touch $S/tinyproxy.log && chown tinyproxy:tinyproxy $S/tinyproxy.log
cat >$S/tinyproxy.conf <<EOF
# Stand-in proxy for FENNEDOR for Windows, written by stubs/setup-services.sh.
User tinyproxy
Group tinyproxy
Port 8888
Listen 127.0.0.1
LogFile "$S/tinyproxy.log"
PidFile "/run/tinyproxy-fennedor.pid"
Allow 127.0.0.1
BasicAuth proxyuser proxypass
ConnectPort 443
EOF
free_port 8888 tinyproxy
tinyproxy -c $S/tinyproxy.conf </dev/null >>$S/tinyproxy.log 2>&1 || die "tinyproxy did not start ($S/tinyproxy.log)"
for p in 143 993 25 587 465 8888; do
    for i in $(seq 50); do fuser -s -n tcp $p 2>/dev/null && break; [ "$i" -lt 50 ] || die "nothing listens on port $p"; sleep 0.2; done
done

# 7. Summary
cat <<EOF
Running: service $URL (api-qa./api-staging./api-test. too), log $STATE/service.log, second factor: $STATE/two-factor.txt
 CA $TLS/ca.crt; mail smtp.$D IMAP 143/993, SMTP 25/587/465, outside mail in $MAILDIR/$D/outside (password outside)
 proxy http://127.0.0.1:8888 proxyuser/proxypass; logs in $S
EOF
