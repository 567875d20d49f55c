/* Stand-in for the user32.dll entries Mono lacks (libuser32.so): each forwards to NativeStandIn.User32, which acts on
   this process's windows through Windows Forms. */
#include "bridge.h"
#include "standin_dc.h"
#include <unistd.h>
#include <sys/syscall.h>

#define U(name, ...) FORWARD("User32", name, __VA_ARGS__)

int PostMessage(intptr_t hWnd, int32_t msg, intptr_t wParam, intptr_t lParam) { return (int)U("PostMessage", &hWnd, &msg, &wParam, &lParam); }
intptr_t SendMessage(intptr_t hWnd, int32_t msg, intptr_t wParam, intptr_t lParam) { return (intptr_t)U("SendMessage", &hWnd, &msg, &wParam, &lParam); }
int ReplyMessage(intptr_t result) { return (int)U("ReplyMessage", &result); }
uint32_t RegisterWindowMessage(const char *name) { return (uint32_t)U("RegisterWindowMessage", standin_string(name)); }
int BringWindowToTop(intptr_t hWnd) { return (int)U("BringWindowToTop", &hWnd); }
int SetForegroundWindow(intptr_t hWnd) { return (int)U("SetForegroundWindow", &hWnd); }
void SwitchToThisWindow(intptr_t hWnd, int32_t altTab) { U("SwitchToThisWindow", &hWnd, &altTab); }
intptr_t GetActiveWindow(void) { return (intptr_t)FORWARD0("User32", "GetActiveWindow"); }
intptr_t SetActiveWindow(intptr_t hWnd) { return (intptr_t)U("SetActiveWindow", &hWnd); }
intptr_t SetFocus(intptr_t hWnd) { return (intptr_t)U("SetFocus", &hWnd); }
int ShowWindow(intptr_t hWnd, int32_t nCmdShow) { return (int)U("ShowWindow", &hWnd, &nCmdShow); }
int IsWindow(intptr_t hWnd) { return (int)U("IsWindow", &hWnd); }
int IsWindowVisible(intptr_t hWnd) { return (int)U("IsWindowVisible", &hWnd); }
int IsIconic(intptr_t hWnd) { return (int)U("IsIconic", &hWnd); }
intptr_t GetDesktopWindow(void) { return (intptr_t)FORWARD0("User32", "GetDesktopWindow"); }
intptr_t FindWindow(const char *className, const char *windowName) { return (intptr_t)U("FindWindow", standin_string(className), standin_string(windowName)); }
intptr_t GetParent(intptr_t hWnd) { return (intptr_t)U("GetParent", &hWnd); }
intptr_t GetWindow(intptr_t hWnd, int32_t uCmd) { return (intptr_t)U("GetWindow", &hWnd, &uCmd); }
intptr_t SetParent(intptr_t hWndChild, intptr_t hWndParent) { return (intptr_t)U("SetParent", &hWndChild, &hWndParent); }
int GetWindowRect(intptr_t hWnd, void *rect) { intptr_t r = (intptr_t)rect; return (int)U("GetWindowRect", &hWnd, &r); }
int ScreenToClient(intptr_t hWnd, void *point) { intptr_t p = (intptr_t)point; return (int)U("ScreenToClient", &hWnd, &p); }
int MoveWindow(intptr_t hWnd, int32_t x, int32_t y, int32_t width, int32_t height, int32_t repaint) { return (int)U("MoveWindow", &hWnd, &x, &y, &width, &height, &repaint); }
int SetWindowRgn(intptr_t hWnd, intptr_t hRgn, int32_t redraw) { return (int)U("SetWindowRgn", &hWnd, &hRgn, &redraw); }
int RedrawWindow(intptr_t hWnd, intptr_t rect, intptr_t hRgn, int32_t flags) { return (int)U("RedrawWindow", &hWnd, &rect, &hRgn, &flags); }
int ReleaseCapture(void) { return (int)FORWARD0("User32", "ReleaseCapture"); }
intptr_t LoadCursorFromFile(const char *fileName) { return (intptr_t)U("LoadCursorFromFile", standin_string(fileName)); }
int RegisterHotKey(intptr_t hWnd, int32_t id, int32_t modifiers, int32_t vk) { return (int)U("RegisterHotKey", &hWnd, &id, &modifiers, &vk); }
int UnregisterHotKey(intptr_t hWnd, int32_t id) { return (int)U("UnregisterHotKey", &hWnd, &id); }
/* Only a WH_GETMESSAGE (3) hook on the calling thread can be had: NativeStandIn calls it through StandInCallHook. */
intptr_t SetWindowsHookEx(int32_t idHook, intptr_t lpfn, intptr_t hMod, int32_t threadId)
{
    if (idHook != 3 || threadId != (int32_t)syscall(SYS_gettid))
        return 0;
    return (intptr_t)U("SetWindowsHookEx", &idHook, &lpfn, &hMod, &threadId);
}
int UnhookWindowsHookEx(intptr_t hhk) { return (int)U("UnhookWindowsHookEx", &hhk); }
/* Each hook is a message filter of its own that Windows Forms calls in turn: there is no next hook, and 0 is what a WH_GETMESSAGE hook returns. */
intptr_t CallNextHookEx(intptr_t hhk, int32_t code, intptr_t wParam, intptr_t lParam) { return 0; }
intptr_t StandInCallHook(intptr_t lpfn, int32_t code, intptr_t wParam, void *msg) { return ((intptr_t (*)(int32_t, intptr_t, intptr_t))lpfn)(code, wParam, (intptr_t)msg); }
int SwapMouseButton(int32_t swap) { return (int)U("SwapMouseButton", &swap); }
int OpenClipboard(intptr_t hWnd) { return (int)U("OpenClipboard", &hWnd); }
int CloseClipboard(void) { return (int)FORWARD0("User32", "CloseClipboard"); }
intptr_t GetClipboardData(int32_t format) { return (intptr_t)U("GetClipboardData", &format); }

/* The screen's device context; UpdateLayeredWindow shows the bitmap selected into the source context. */
static standin_dc screenDC = { STANDIN_DC_MAGIC, 0 };
intptr_t GetDC(intptr_t hWnd) { return (intptr_t)&screenDC; }
int ReleaseDC(intptr_t hWnd, intptr_t hDC) { return hDC == (intptr_t)&screenDC; }

int UpdateLayeredWindow(intptr_t hWnd, intptr_t hdcDst, int32_t *pptDst, int32_t *psize, intptr_t hdcSrc, int32_t *pptSrc, int32_t crKey, void *pblend, int32_t flags)
{
    standin_dc *src = (standin_dc *)hdcSrc;
    intptr_t bitmap = src && src->magic == STANDIN_DC_MAGIC ? src->selected : 0;
    int32_t moved = pptDst != 0, sized = psize != 0;
    int32_t x = moved ? pptDst[0] : 0, y = moved ? pptDst[1] : 0, cx = sized ? psize[0] : 0, cy = sized ? psize[1] : 0;
    int32_t sx = pptSrc ? pptSrc[0] : 0, sy = pptSrc ? pptSrc[1] : 0;
    return (int)U("UpdateLayeredWindow", &hWnd, &moved, &x, &y, &sized, &cx, &cy, &bitmap, &sx, &sy);
}
