#!/bin/sh
# Stand-in for the help viewer that Help.ShowHelp starts under Mono (MONO_HELP_VIEWER): it prints
# the help file and topic it was asked to show.
echo "HELP: $*"
