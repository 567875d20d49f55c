/* Stand-in for the vendor's TraceMiscTools.dll (libTraceMiscTools.so). Device and dongle detection always answers
   "absent"; pen devices, system-wide hooks and other programs' windows can't be had here, so those calls fail; the
   window, screen and clipboard calls forward to NativeStandIn.TraceMiscTools. */
#include "bridge.h"

#define T(name, ...) FORWARD("TraceMiscTools", name, __VA_ARGS__)

/* No device or dongle is present. */
int detectHardWare(void) { return 0; }
int detectLabWe(void) { return 0; }
int detectHanvonTabletPanel(void) { return 0; }
int detectNewDog(void) { return 0; }
int detectWhiteBoard(void) { return 0; }
int detectWinTab(void) { return 0; }
int detectTabletPanel(void) { return 0; }

/* Wintab tablet: absent, so no tablet message is registered (0) and there is nothing to stop. */
uint32_t startWinTab(intptr_t hWnd) { return 0; }
int stopWinTab(void) { return 0; }

/* Pressure panel: absent. */
int startPressurePanel(intptr_t hWnd) { return 0; }
int stopPressurePanel(void) { return 0; }
int setposPressurePanel(void) { return 0; }
int exitPressurePanel(void) { return 0; }

/* System-wide hooks and monitors of other programs' windows can't be installed here. */
int startHotKey(intptr_t hWnd) { return 0; }
int stopHotKey(void) { return 0; }
int startMouseHook(intptr_t hWnd) { return 0; }
int stopMouseHook(void) { return 0; }
int startWindowMonitor(intptr_t hWnd) { return 0; }
int stopWindowMonitor(void) { return 0; }
int startCallWndProcHook(void) { return 0; }
int stopCallWndProcHook(void) { return 0; }
int startTraceBookMonitor(intptr_t hWnd) { return 0; }
int stopTraceBookMonitor(intptr_t hWnd) { return 0; }
int startSwapMouseButton(int32_t twice) { return 0; }
int SetSwapMouseButton(int32_t swapped) { return 0; }
int controlKeyBoard(void) { return 0; }
int sendCloseKey(void) { return 0; }

/* Other programs (TraceEdu, Office) are not running here. */
intptr_t GetTraceEduHwnd(void) { return 0; }
intptr_t IsTraceEDUOnTop(void) { return 0; }
int GetOffset(intptr_t hWnd, int32_t x, int32_t y) { return 0; }

/* The windows the other tools announce are only recorded. */
static intptr_t officeWnd, viewWnd, miscToolWnd, shadeWnd[2];
int notifyOfficeHandle(intptr_t hWnd) { officeWnd = hWnd; return 1; }
int notifyViewHandle(intptr_t hWnd) { viewWnd = hWnd; return 1; }
int notifyTraceMiscTool(intptr_t hWnd) { miscToolWnd = hWnd; return 1; }
int startScreenShadeOrSpotLight(intptr_t hWnd, int32_t kind) { if (kind < 0 || kind > 1) return 0; shadeWnd[kind] = hWnd; return 1; }
int stopScreenShadeOrSpotLight(int32_t kind) { if (kind < 0 || kind > 1) return 0; shadeWnd[kind] = 0; return 1; }

intptr_t SetMultiPenMode(intptr_t hWnd) { return (intptr_t)T("SetMultiPenMode", &hWnd); }
intptr_t IsMultiPenMode(void) { return (intptr_t)FORWARD0("TraceMiscTools", "IsMultiPenMode"); }
int SetMultiPenTargetWnd(intptr_t hWnd) { return (int)T("SetMultiPenTargetWnd", &hWnd); }
int RegisterClientWnd(intptr_t hWnd) { return (int)T("RegisterClientWnd", &hWnd); }
int UnRegisterClientWnd(void) { return (int)FORWARD0("TraceMiscTools", "UnRegisterClientWnd"); }
void cleanupClipboard(void) { FORWARD0("TraceMiscTools", "cleanupClipboard"); }
int convertClipBoard(intptr_t hWnd, const char *path) { return (int)T("convertClipBoard", &hWnd, standin_string(path)); }
uint32_t getPixel(intptr_t hWnd, uint32_t len, int32_t vertical) { return (uint32_t)T("getPixel", &hWnd, &len, &vertical); }
intptr_t getScreenBitmap(intptr_t hCaptureWnd, intptr_t hWndScreenShade, intptr_t hWndSpotLight) { return (intptr_t)T("getScreenBitmap", &hCaptureWnd, &hWndScreenShade, &hWndSpotLight); }
intptr_t WindowFromXY(int32_t x, int32_t y) { return (intptr_t)T("WindowFromXY", &x, &y); }
uint32_t GetBorder(intptr_t hWnd) { return (uint32_t)T("GetBorder", &hWnd); }
int isTraceBookOnTop(intptr_t hWnd) { return (int)T("isTraceBookOnTop", &hWnd); }
intptr_t PostRButtonMessage(intptr_t hWnd, int32_t x, int32_t y) { return (intptr_t)T("PostRButtonMessage", &hWnd, &x, &y); }
