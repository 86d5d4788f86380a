/*
 * Stand-in for the Windows CE device's own libraries (coredll.dll, ossvcs.dll, aygshell.dll) that
 * the first commit's P/Invokes name. Mono maps those names to this library through the
 * .dll.config files beside the assemblies. It is a plain device: a Pocket PC with a Wi-Fi and a
 * Bluetooth radio that can be switched (state kept in memory), an idle timer whose reset does
 * nothing, and a shell whose notification balloons are shown by the managed side of the stand-in
 * (Microsoft.WindowsCE.Forms' ShellBalloon), which registers itself through device_set_shell.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* ---- coredll ---- */

#define SPI_GETPLATFORMTYPE 0x101

int SystemParametersInfo(unsigned action, unsigned param, char *buffer, unsigned winIni)
{
	if (action == SPI_GETPLATFORMTYPE && buffer != NULL && param > 8) {
		strcpy(buffer, "PocketPC");
		return 1;
	}
	return 0;
}

void SystemIdleTimerReset(void)
{
}

/* ---- ossvcs: radios ---- */

typedef struct RADIODEVICEDETAILS {
	const void *DeviceName;
	const void *DisplayName;
	uint32_t DeviceState;
	uint32_t DesiredDevice;
	int32_t DeviceType;
	struct RADIODEVICEDETAILS *pNextDevice;
} RADIODEVICEDETAILS;

/* device types: 1 Wi-Fi, 3 Bluetooth; both start on */
static const int32_t radioTypes[] = { 1, 3 };
static uint32_t radioStates[] = { 1, 1 };

uint32_t GetWirelessDevice(RADIODEVICEDETAILS **list, int flags)
{
	RADIODEVICEDETAILS *head = NULL;
	for (int i = (int)(sizeof radioTypes / sizeof radioTypes[0]) - 1; i >= 0; i--) {
		RADIODEVICEDETAILS *item = calloc(1, sizeof *item);
		item->DeviceType = radioTypes[i];
		item->DeviceState = radioStates[i];
		item->DesiredDevice = radioStates[i];
		item->pNextDevice = head;
		head = item;
	}
	*list = head;
	return 0;
}

uint32_t ChangeRadioDeviceState(RADIODEVICEDETAILS *device, uint32_t state, int saveAction)
{
	for (size_t i = 0; i < sizeof radioTypes / sizeof radioTypes[0]; i++) {
		if (radioTypes[i] == device->DeviceType) {
			radioStates[i] = state;
			return 0;
		}
	}
	return 1;
}

uint32_t FreeDeviceList(RADIODEVICEDETAILS *list)
{
	while (list != NULL) {
		RADIODEVICEDETAILS *next = list->pNextDevice;
		free(list);
		list = next;
	}
	return 0;
}

/* ---- aygshell: notification balloons ---- */

typedef struct { uint32_t wpCmd; uint32_t grfFlags; } SOFTKEYCMD;
typedef struct { const void *pszTitle; SOFTKEYCMD skc; } SOFTKEYNOTIFY;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

typedef struct {
	int32_t cbStruct;
	int32_t dwID;
	int32_t npPriority;
	int32_t csDuration;
	void *hicon;
	int32_t grfFlags;
	GUID clsid;
	void *hwndSink;
	const void *pszHTML;
	const void *pszTitle;
	int32_t lParam;
	SOFTKEYNOTIFY leftSoftKey;
	SOFTKEYNOTIFY rightSoftKey;
	const void *pszTodaySK;
	const void *pszTodayExec;
} SHNOTIFICATIONDATA;

/* op: 0 add, 1 update, 2 remove; like the shell's, each call returns ERROR_SUCCESS (0) once done
 * and a non-zero error when no shell is there to show the balloon */
typedef void (*ShellCallback)(int op, int id, void *sink, int duration, const void *title, const void *html,
	const void *leftTitle, uint32_t leftCmd, uint32_t leftFlags,
	const void *rightTitle, uint32_t rightCmd, uint32_t rightFlags);

static ShellCallback shell;

void device_set_shell(ShellCallback callback)
{
	shell = callback;
}

static int notify(int op, SHNOTIFICATIONDATA *d)
{
	if (shell == NULL)
		return 1;
	shell(op, d->dwID, d->hwndSink, d->csDuration, d->pszTitle, d->pszHTML,
		d->leftSoftKey.pszTitle, d->leftSoftKey.skc.wpCmd, d->leftSoftKey.skc.grfFlags,
		d->rightSoftKey.pszTitle, d->rightSoftKey.skc.wpCmd, d->rightSoftKey.skc.grfFlags);
	return 0;
}

int SHNotificationAdd(SHNOTIFICATIONDATA *data)
{
	return notify(0, data);
}

int SHNotificationUpdate(int mask, SHNOTIFICATIONDATA *data)
{
	return notify(1, data);
}

int SHNotificationRemove(GUID *clsid, int id)
{
	if (shell == NULL)
		return 1;
	shell(2, id, NULL, 0, NULL, NULL, NULL, 0, 0, NULL, 0, 0);
	return 0;
}
