/* Stand-in for the Windows sound calls MessageBeep (user32) and PlaySound (winmm): each call is
   written with its arguments to stderr. */
#include <stdio.h>

int MessageBeep(unsigned int type)
{
  fprintf(stderr, "MessageBeep(0x%x)\n", type);
  return 1;
}

int PlaySound(const char *sound, int module, int flags)
{
  fprintf(stderr, "PlaySound(%s, %d, 0x%x)\n", sound ? sound : "NULL", module, flags);
  return 1;
}
