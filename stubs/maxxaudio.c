/*
 * Stand-in for the audio driver's MaxxAudio COM class, which OneKeyTheater's Audio.cs creates with
 * new CymeLix.MaxxAudioApiClass(): Mono calls CoCreateInstance in ole32.dll for it, and stubs/run
 * maps ole32.dll to this library. Only that class is served; it answers IUnknown and the dual
 * interface IMaxxAudioApi, whose GetCurrentMode and SetCurrentMode keep the mode as a number in
 * the file $STANDIN_DIR/maxxaudio (0 while the file is absent).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct {
    uint32_t data1;
    uint16_t data2, data3;
    uint8_t data4[8];
} GUID;

#define S_OK ((HRESULT)0)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_FAIL ((HRESULT)0x80004005)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID CLSID_MaxxAudioApiClass =
    { 0x5B05A596, 0x33CA, 0x4D65, { 0xB6, 0xC8, 0x42, 0x70, 0x4C, 0xA9, 0xBE, 0x2A } };
static const GUID IID_IMaxxAudioApi =
    { 0xB8C3502C, 0x5BAC, 0x4B01, { 0xAB, 0x47, 0xE3, 0xE9, 0xBF, 0xEA, 0x7D, 0x0C } };
static const GUID IID_IUnknown =
    { 0x00000000, 0x0000, 0x0000, { 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 } };

typedef struct MaxxAudio MaxxAudio;

typedef struct {
    /* IUnknown */
    HRESULT (*QueryInterface)(MaxxAudio *self, const GUID *iid, void **object);
    uint32_t (*AddRef)(MaxxAudio *self);
    uint32_t (*Release)(MaxxAudio *self);
    /* IDispatch: GetTypeInfoCount, GetTypeInfo, GetIDsOfNames, Invoke */
    HRESULT (*Dispatch[4])(MaxxAudio *self);
    /* IMaxxAudioApi */
    HRESULT (*GetCurrentMode)(MaxxAudio *self, int32_t *mode);
    HRESULT (*SetCurrentMode)(MaxxAudio *self, int32_t mode);
} MaxxAudioVtbl;

struct MaxxAudio {
    const MaxxAudioVtbl *vtbl;
    uint32_t references;
};

static void mode_file(char *path, size_t size, const char *suffix)
{
    snprintf(path, size, "%s/maxxaudio%s", getenv("STANDIN_DIR"), suffix);
}

static uint32_t AddRef(MaxxAudio *self)
{
    return __atomic_add_fetch(&self->references, 1, __ATOMIC_SEQ_CST);
}

static uint32_t Release(MaxxAudio *self)
{
    uint32_t references = __atomic_sub_fetch(&self->references, 1, __ATOMIC_SEQ_CST);

    if (references == 0)
        free(self);
    return references;
}

static HRESULT QueryInterface(MaxxAudio *self, const GUID *iid, void **object)
{
    if (memcmp(iid, &IID_IUnknown, sizeof *iid) != 0 && memcmp(iid, &IID_IMaxxAudioApi, sizeof *iid) != 0) {
        *object = NULL;
        return E_NOINTERFACE;
    }
    AddRef(self);
    *object = self;
    return S_OK;
}

static HRESULT NotImplemented(MaxxAudio *self)
{
    return E_NOTIMPL;
}

static HRESULT GetCurrentMode(MaxxAudio *self, int32_t *mode)
{
    char path[4096];
    FILE *file;

    *mode = 0;
    mode_file(path, sizeof path, "");
    file = fopen(path, "r");
    if (file == NULL)
        return S_OK;
    if (fscanf(file, "%d", mode) != 1)
        *mode = 0;
    fclose(file);
    return S_OK;
}

static HRESULT SetCurrentMode(MaxxAudio *self, int32_t mode)
{
    char path[4096], part[4096];
    FILE *file;

    /* Written whole, then moved into place, so that a reader never sees half a number. */
    mode_file(path, sizeof path, "");
    mode_file(part, sizeof part, ".part");
    file = fopen(part, "w");
    if (file == NULL)
        return E_FAIL;
    fprintf(file, "%d\n", mode);
    if (fclose(file) != 0 || rename(part, path) != 0)
        return E_FAIL;
    return S_OK;
}

static const MaxxAudioVtbl maxx_audio_vtbl = {
    QueryInterface, AddRef, Release,
    { NotImplemented, NotImplemented, NotImplemented, NotImplemented },
    GetCurrentMode, SetCurrentMode
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **object)
{
    MaxxAudio *maxx_audio;
    HRESULT result;

    *object = NULL;
    if (memcmp(clsid, &CLSID_MaxxAudioApiClass, sizeof *clsid) != 0)
        return REGDB_E_CLASSNOTREG;

    maxx_audio = malloc(sizeof *maxx_audio);
    if (maxx_audio == NULL)
        return E_FAIL;
    maxx_audio->vtbl = &maxx_audio_vtbl;
    maxx_audio->references = 1;
    result = QueryInterface(maxx_audio, iid, object);
    Release(maxx_audio);
    return result;
}
