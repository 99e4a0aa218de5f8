@rem Starts the service stand-in, evdeBexServer.exe, from this folder.
@start "" "%~dp0evdeBexServer.exe"
