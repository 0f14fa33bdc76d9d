#!/bin/sh
# Stand-in for DisableMouseCursor.exe, a program of the panel device that hides the mouse cursor on
# the touch screen. The panel test program starts it as \FFSDisk\DisableMouseCursor.exe and does not
# wait for it; here it does nothing. Installed under that name (README, "Start").
exit 0
