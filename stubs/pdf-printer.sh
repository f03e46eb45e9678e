#!/usr/bin/env bash
# Stand-in for a real printer: starts CUPS if it is not running and makes a default queue "PDF"
# with cups-pdf, so print preview has a printer and printing writes a PDF (under ~/PDF or /var/spool/cups-pdf).
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 20); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
