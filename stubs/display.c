/*
 * Stand-in for the display's gamma ramp, which OneKeyTheater's Gamma.cs reaches through
 * User32.dll (GetDC, ReleaseDC) and gdi32.dll (GetDeviceGammaRamp, SetDeviceGammaRamp); stubs/run
 * builds it and maps those calls to it. The ramp, 768 WORDs (red, green, blue, 256 each), is kept
 * in the file $STANDIN_DIR/gamma; while the file is absent the ramp is the identity (i * 257).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define RAMP_LENGTH 768

static void gamma_file(char *path, size_t size, const char *suffix)
{
    snprintf(path, size, "%s/gamma%s", getenv("STANDIN_DIR"), suffix);
}

void *GetDC(void *hwnd)
{
    return (void *)1;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    return 1;
}

int GetDeviceGammaRamp(void *hdc, uint16_t *ramp)
{
    char path[4096];
    FILE *file;
    size_t count;

    gamma_file(path, sizeof path, "");
    file = fopen(path, "rb");
    if (file == NULL) {
        for (int i = 0; i < RAMP_LENGTH; i++)
            ramp[i] = (uint16_t)(i % 256 * 257);
        return 1;
    }
    count = fread(ramp, sizeof ramp[0], RAMP_LENGTH, file);
    fclose(file);
    return count == RAMP_LENGTH;
}

int SetDeviceGammaRamp(void *hdc, const uint16_t *ramp)
{
    char path[4096], part[4096];
    FILE *file;
    size_t count;

    /* Written whole, then moved into place, so that a reader never sees half a ramp. */
    gamma_file(path, sizeof path, "");
    gamma_file(part, sizeof part, ".part");
    file = fopen(part, "wb");
    if (file == NULL)
        return 0;
    count = fwrite(ramp, sizeof ramp[0], RAMP_LENGTH, file);
    if (fclose(file) != 0 || count != RAMP_LENGTH)
        return 0;
    return rename(part, path) == 0;
}
