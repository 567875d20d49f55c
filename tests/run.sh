#!/usr/bin/env bash
# Runs the tests from bin/, one process per area: the forms of one area's tests never share Mono's
# WinForms driver with another area's; an area that hangs is stopped after 15 minutes. Prints one closing line
# for all of them.
cd "$(dirname "$0")/../bin" || exit 1
export MONO_IOMAP=all
passed=0; failed=0
for area in Base SVGLib Client Tools FloatTools TraceBook; do
    timeout 900 xvfb-run -a mono xunit.console.exe Tests.dll -noshadow -parallel none -namespace "Tests.$area" | tee "TestResults.$area.txt"
    total=$(grep -o 'Total: [0-9]*' "TestResults.$area.txt" | tail -1 | grep -o '[0-9]*')
    bad=$(grep -o 'Failed: [0-9]*, Skipped' "TestResults.$area.txt" | tail -1 | grep -o '[0-9]*')
    errors=$(grep -o 'Errors: [0-9]*' "TestResults.$area.txt" | tail -1 | grep -o '[0-9]*')
    if [ -z "$total" ]; then failed=$((failed + 1)); continue; fi
    failed=$((failed + bad + errors)); passed=$((passed + total - bad))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
