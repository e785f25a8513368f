#!/bin/bash
# Builds everything and runs all the tests under Xvfb; prints "N passed, N failed".
set -e
cd "$(dirname "$0")/.."
bash build.sh
dotnet build tests/miniAlert.Tests -nologo -v q
export MONO_IOMAP=all MONO_BROWSER_ENGINE=webkit PATH="$PWD/stubs/bin:$PATH" LD_LIBRARY_PATH="$PWD/bin" LD_PRELOAD="$PWD/bin/libshellexec.so"
set +e
timeout 1200 xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/miniAlert.Tests --no-build --logger "trx;LogFileName=result.trx" --results-directory tests/results 2>&1 | tee tests/results.log
rc=${PIPESTATUS[0]}
python3 - <<'PY'
import re,glob
t=open(glob.glob("tests/results/result.trx")[0],encoding="utf-8").read()
m=re.search(r'<Counters [^>]*',t)
g=lambda k:int(re.search(k+r'="(\d+)"',m.group(0)).group(1))
print("%d passed, %d failed" % (g("passed"), g("failed")))
PY
exit $rc
