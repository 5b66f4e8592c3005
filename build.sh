#!/usr/bin/env bash
# Builds bin/sapichecker.exe with Mono's mcs. The stand-ins from stubs/ and the packed resources
# go to obj/; the exe loads the engine and its libraries from its own resources.
set -e
cd "$(dirname "$0")"
mkdir -p obj bin
mcs -nologo -target:library -out:obj/ProduireCore.dll stubs/ProduireCore.cs
mcs -nologo -out:obj/Pack.exe stubs/Pack.cs
entries=(ProduireCore obj/ProduireCore.dll)
for library in utopiatHost utopiatControl Produire.WinControl Produire.Network Produire.Crypto Produire.Speech Produire.File; do
    mcs -nologo -target:library -out:obj/$library.dll stubs/Library.cs
    case $library in
        utopiat*) key=$library ;;
        Produire.Speech) key="$library, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null" ;;
        *) key="$library, Version=1.0.0.0, Culture=neutral, PublicKeyToken=cdfd51753ea89a11" ;;
    esac
    entries+=("$key" obj/$library.dll)
done
mono obj/Pack.exe obj/sapichecker.PApplication.resources "${entries[@]}"
mcs -nologo -out:bin/sapichecker.exe -r:obj/ProduireCore.dll -r:System.Windows.Forms.dll \
    -resource:obj/sapichecker.PApplication.resources -resource:src/sapichecker{,1,2,3,4}.rdrx src/MainClass.cs
