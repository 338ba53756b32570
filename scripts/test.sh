#!/usr/bin/env bash
# Builds, starts the site as scripts/start.sh does (fresh database), runs tests/ against it, then stops it.
set -uo pipefail
cd "$(dirname "$0")/.."
bash scripts/start.sh || exit 1
trap 'bash scripts/start.sh stop' EXIT
# The test page sends mail through smtp.sina.com: the tests' SMTP stand-in listens on 127.0.0.1:25.
grep -q "smtp.sina.com" /etc/hosts || echo "127.0.0.1 smtp.sina.com" >>/etc/hosts
dotnet test tests/SiteTests.csproj -nologo 2>&1 | tee /tmp/lhsite/test.log
status=${PIPESTATUS[0]}
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+).*/tests: \2 passed, \1 failed/p' /tmp/lhsite/test.log | tail -1
exit "$status"
