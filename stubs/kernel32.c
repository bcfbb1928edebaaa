/* Stand-in for the two kernel32.dll calls of Time.cs, which Mono can't find off Windows:
   MazeEngine.dll.config maps kernel32.dll to this libkernel32.so. The counter is the monotonic
   clock in nanoseconds, so the frequency is 1,000,000,000 a second. */
#include <stdint.h>
#include <time.h>

int QueryPerformanceCounter(int64_t *value)
{
	struct timespec now;
	if (clock_gettime(CLOCK_MONOTONIC, &now) != 0)
		return 0;
	*value = (int64_t)now.tv_sec * 1000000000 + now.tv_nsec;
	return 1;
}

int QueryPerformanceFrequency(int64_t *value)
{
	*value = 1000000000;
	return 1;
}
