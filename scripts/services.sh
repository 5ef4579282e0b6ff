#!/usr/bin/env bash
# Installs what the project needs and starts the stand-ins that its programs and tests use:
# Xvfb on display :99, and cupsd with the cups-pdf queue KitchenPrinter (tickets land in ~/PDF).
# Run as root. Source it (". scripts/services.sh") to keep DISPLAY; it leaves the shell's options alone.
need=""
for p in mono-complete libgdiplus xvfb cups printer-driver-cups-pdf fonts-wqy-microhei poppler-utils gcc sqlite3; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
export DISPLAY=${DISPLAY:-:99}
if ! pgrep -x Xvfb >/dev/null; then
    Xvfb "$DISPLAY" -screen 0 1024x768x24 >/dev/null 2>&1 &
    sleep 2
fi
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
    cupsd
    sleep 2
fi
if ! lpstat -p KitchenPrinter >/dev/null 2>&1; then
    lpadmin -p KitchenPrinter -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
fi
