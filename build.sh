#!/bin/bash
# Builds both programs, the server stand-in, the user32, shell-execute and web-browser engine stand-ins into bin/.
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -o bin/libuser32.so stubs/user32/user32.c -lX11 -lXss
gcc -shared -fPIC -O2 -o bin/libshellexec.so stubs/shellexec/shellexec.c -ldl
mcs -nologo -nowarn:67 -target:library -out:bin/mono-webkit.dll -r:Mono.WebBrowser.dll stubs/webbrowser/WebBrowser.cs
dotnet build miniAlert/miniAlert.csproj -nologo -v q
dotnet build update/update.csproj -nologo -v q
dotnet build stubs/server/OAServer.csproj -nologo -v q
