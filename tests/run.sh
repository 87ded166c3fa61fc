#!/usr/bin/env bash
# Runs the test assembly under Mono inside Xvfb and prints "N passed, N failed" as its last line.
set -u
cd "$(dirname "$0")/.."
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
export OUTLOOK_STUB_STORE="${OUTLOOK_STUB_STORE:-$(mktemp -d)}"
xvfb-run -a mono "$runner" bin/LORDEVO.Tests.dll -noshadow -parallel none -xml /tmp/lordevo-tests.xml
rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('/tmp/lordevo-tests.xml').getroot().find('assembly')
p = int(a.get('passed')); f = int(a.get('failed')) + int(a.get('errors', 0))
print(f"{p} passed, {f} failed")
PY
exit $rc
