#!/bin/bash
# Builds and starts the GoldMine host with the plug-in, on copies of the sample GoldMine data and
# QuickBooks company file in stubs/samples (the tracked samples stay as they are).
set -e
cd "$(dirname "$0")/.."

# QBFC's installer registers its session manager class; the plug-in checks for it at start. This
# writes the same registration into Mono's registry.
key=/etc/mono/registry/ClassesRoot/qbfc7.qbsessionmanager/clsid
mkdir -p "$key"
printf '<values>\n<value name=""\ntype="string">{QBFC7-QBSessionManager}</value>\n</values>\n' > "$key/values.xml"

work=$(mktemp -d)
cp stubs/samples/goldmine.xml stubs/samples/Sample.QBW "$work/"
export GOLDMINE_DATA="$work/goldmine.xml"
echo "GoldMine data: $GOLDMINE_DATA"
echo "QuickBooks company file to choose on the Setup tab: $work/Sample.QBW"

dotnet build examples/GoldMineHost/GoldMineHost.csproj -v quiet -nologo
cd examples/GoldMineHost/bin/Debug/net48
if [ -n "$DISPLAY" ]; then exec mono GoldMineHost.exe; else exec xvfb-run -a mono GoldMineHost.exe; fi
