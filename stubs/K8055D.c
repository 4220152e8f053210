/* Stand-in for the K8055D board driver: no board here. Cards 0-3 open; the eight digital outputs are
   kept in memory, each change printed to stderr; the five inputs are wired to outputs 1-5. */
#include <stdio.h>

static int uscite;

int OpenDevice(int scheda)
{
	return scheda >= 0 && scheda <= 3 ? scheda : -1;
}

void WriteAllDigital(int dato)
{
	if (uscite != (dato & 0xFF))
		fprintf(stderr, "WriteAllDigital 0x%02x\n", dato & 0xFF);
	uscite = dato & 0xFF;
}

int ReadAllDigital(void)
{
	return uscite & 0x1F;
}
