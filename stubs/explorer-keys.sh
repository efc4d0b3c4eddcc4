#!/bin/bash
# Stand-in for what Windows itself holds: lays Explorer's "Shell Folders" and "User Shell Folders"
# keys in Mono's registry store, HKCU with "Desktop" and HKLM with "Common Desktop", each only
# where the key is missing, so that a desktop that was moved stays moved.
set -e
# store, value name, desktop folder
lay() {
    for key in "shell folders" "user shell folders"; do
        dir="$1/software/microsoft/windows/currentversion/explorer/$key"
        [ -f "$dir/values.xml" ] && continue
        mkdir -p "$dir" "$3"
        printf '<values>\n<value name="%s"\ntype="string">%s</value>\n</values>\n' "$2" "$3" > "$dir/values.xml"
    done
}
lay "$HOME/.mono/registry/CurrentUser" "Desktop" "$HOME/Desktop"
lay "${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine" "Common Desktop" "/home/Public/Desktop"
