#!/bin/sh
# Stand-in for a Sage 50 Accounts installation: Sage is not installed here.
# It only registers the given versions under HKLM in Mono's registry, as
# Software\Sage\Accounts 2016 or Software\Sage\Accounts V33, so that vconf has
# installations to list. Mono keeps HKLM in $MONO_REGISTRY_PATH (by default
# /etc/mono/registry), one folder a key, named in lower case.
# Usage: install.sh 2016 V33 ...
set -e
hklm="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine"
for version in "$@"; do
    key="$hklm/software/sage/accounts $(echo "$version" | tr 'A-Z' 'a-z')"
    mkdir -p "$key"
    echo "registered Software\\Sage\\Accounts $version"
done
