/* Stand-in for the handheld's sms.dll (Windows Mobile SMS API): SmsOpen, SmsSendMessage
   and SmsClose; a message is recorded with its number and text, and each call reports success. */
#include "device_log.h"

intptr_t SmsOpen(const char *protocol, intptr_t modes, intptr_t *handle, intptr_t event)
{
	*handle = 1;
	return 0;
}

/* The destination is a 4-byte length followed by the UTF-16 number; the data is UTF-16 text. */
intptr_t SmsSendMessage(intptr_t handle, intptr_t smsc, const uint8_t *destination, intptr_t validity,
	const uint16_t *data, intptr_t data_size, void *provider_data, intptr_t provider_data_size,
	int encoding, intptr_t options, intptr_t message_id)
{
	device_record("SMS", (const uint16_t *)(destination + 4), data, (size_t)data_size / 2);
	return 0;
}

intptr_t SmsClose(intptr_t handle)
{
	return 0;
}
