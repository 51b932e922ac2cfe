/* Stand-in for the handheld's phone.dll (Windows Mobile): PhoneMakeCall records the
   number it is asked to call and reports success. */
#include "device_log.h"

typedef struct {
	intptr_t cbSize, dwFlags;
	const uint16_t *pszDestAddress, *pszAppName, *pszCalledParty, *pszComment;
} PHONEMAKECALLINFO;

intptr_t PhoneMakeCall(PHONEMAKECALLINFO *ppmci)
{
	device_record("CALL", ppmci->pszDestAddress, NULL, 0);
	return 0;
}
