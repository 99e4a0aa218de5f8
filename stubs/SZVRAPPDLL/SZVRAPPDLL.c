/* Stand-in for the headset's native library: a slow turn about the vertical (y) axis. */
#include <math.h>

static float angle;

/* Fills outputs with the orientation quaternion x, y, z, w; one small step per call. */
__declspec(dllexport) int __cdecl RALNOTRA_GetData(float *inputs, float *outputs)
{
    angle += 0.01f;
    outputs[0] = 0;
    outputs[1] = sinf(angle / 2);
    outputs[2] = 0;
    outputs[3] = cosf(angle / 2);
    return 1;
}
