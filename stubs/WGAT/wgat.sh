#!/bin/sh
# Stand-in for the Whitebox GAT program, as settings.xml names it: starts bin/wgat.exe.
exec mono "$(dirname "$0")/../../bin/wgat.exe" "$@"
