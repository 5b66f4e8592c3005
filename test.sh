#!/usr/bin/env bash
# Builds, then runs bin/sapichecker.exe as a user would and compares its standard output with
# the whole expected output. Ends with the line "N passed, N failed".
cd "$(dirname "$0")"
./build.sh || exit 1
passed=0 failed=0
check () {
    if [ "$2" == "$expected" ]; then
        passed=$((passed + 1)); echo "ok: $1"
    else
        failed=$((failed + 1)); echo "FAIL: $1"; diff <(echo "$expected") <(echo "$2")
    fi
}
expected="Placeholder for part 1 of 5 of the sapichecker script.
Placeholder for part 2 of 5 of the sapichecker script.
Placeholder for part 3 of 5 of the sapichecker script.
Placeholder for part 4 of 5 of the sapichecker script.
Placeholder for part 5 of 5 of the sapichecker script.
Produire.WinControl.dll: Produire.WinControl
Produire.Network.dll: Produire.Network
Produire.Crypto.dll: Produire.Crypto
sapi.dll: Produire.Speech
Produire.File.dll: Produire.File
alpha beta gamma"
check "start runs the script with the libraries and arguments" \
    "$(LANG=C xvfb-run -a mono bin/sapichecker.exe alpha "beta gamma")"
check "start under another UI culture" \
    "$(LANG=en_US.UTF-8 xvfb-run -a mono bin/sapichecker.exe alpha "beta gamma" 2>/dev/null)"
echo "$passed passed, $failed failed"
[ $failed == 0 ]
