/* Stand-in for the inpout32 port driver: no parallel port here, just 64 KiB of port bytes in memory.
   Out32 stores a byte and prints each change to stderr; Inp32 returns the stored byte. */
#include <stdio.h>

static unsigned char porte[65536];

void Out32(short indirizzo, short dato)
{
	unsigned short i = (unsigned short)indirizzo;
	if (porte[i] != (unsigned char)dato)
		fprintf(stderr, "Out32 0x%x 0x%02x\n", i, (unsigned char)dato);
	porte[i] = (unsigned char)dato;
}

short Inp32(short indirizzo)
{
	return porte[(unsigned short)indirizzo];
}
