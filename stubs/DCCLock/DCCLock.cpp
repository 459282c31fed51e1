// Stand-in for the licence DLL DCCLock.dll, which cannot be had. BELLATIXEnt.Main calls
// CheckAppLicense(49) through the MSVC-decorated entry point ?CheckAppLicense@@YAHH@Z before any
// window opens. This stand-in never grants a licence: it answers 2 for every code, which the
// program handles as "not authorized" (the report is replaced by PGACR.rtf). Nothing changes that.
//
// Build on Windows with MSVC for BELLATIX.exe's architecture (64-bit Windows: x64 Native Tools
// Command Prompt, or vcvarsall.bat x64) and put the DLL beside BELLATIX.exe:  cl /LD DCCLock.cpp

__declspec(dllexport) int CheckAppLicense(int code)
{
    return 2;
}
