using System;

internal static unsafe partial class Module1
{
    internal static int AudioRefCount, SegmentCount, aey, afz;
    internal static uint mn;

    internal static bool LoadProgram(CProgram* p, sbyte* full, sbyte* rel) { throw new NotImplementedException(); } // issue 4
    internal static bool InstallProgram(CProgram* p) { throw new NotImplementedException(); } // issue 4
    internal static bool UninstallProgram(CProgram* p) { throw new NotImplementedException(); } // issue 4
    internal static void ActivateProgram(CProgram* p, bool video) { throw new NotImplementedException(); } // issue 4
    internal static void DeactivateProgram(CProgram* p, bool video) { throw new NotImplementedException(); } // issue 4
    internal static bool IsProgramPlaying(CProgram* p) { throw new NotImplementedException(); } // issue 4
    internal static CBeam* ConstructBeam(CBeam* b) { throw new NotImplementedException(); } // issue 4
    internal static void CopyBeam(CBeam* d, CBeam* s) { throw new NotImplementedException(); } // issue 4
    internal static void ResetBeamState(CBeam* b) { throw new NotImplementedException(); } // issue 4
    internal static void ClearBeamData(CBeam* b) { throw new NotImplementedException(); } // issue 4
    internal static void ClearSegmentList(CSegmentList* l) { throw new NotImplementedException(); } // issue 4
    internal static void LoadRegion(CRegion* r, CFileLoader* l) { throw new NotImplementedException(); } // issue 4
    internal static CRegion* bqq(CRegion* r) { throw new NotImplementedException(); } // issue 4
    internal static CSection* brf(CSection* s) { throw new NotImplementedException(); } // issue 4
    internal static CSegment* bsf(CSegment* s) { throw new NotImplementedException(); } // issue 4
    internal static void bsi(CSegment* s, int program, int dmSegment, char* file) { throw new NotImplementedException(); } // issue 4
    internal static void bsu(CSegment* s) { throw new NotImplementedException(); } // issue 4
    internal static void bsv(CSegment* s) { throw new NotImplementedException(); } // issue 4
    internal static void bta(CSegmentList* l) { throw new NotImplementedException(); } // issue 4
    internal static void btd(CSegmentList* l) { throw new NotImplementedException(); } // issue 4
    internal static void bil(CMix* d, CMix* s) { throw new NotImplementedException(); } // issue 4
    internal static void brz(uint tool, CMix* mix) { throw new NotImplementedException(); } // issue 4
    internal static CSegmentTool* bzb(CSegmentTool* t) { throw new NotImplementedException(); } // issue 4
    internal static CCollection* azn(CCollection* c, int a, int dm, char* name, bool loaded) { throw new NotImplementedException(); } // issue 4
    internal static void azo(CCollection* c) { throw new NotImplementedException(); } // issue 4
    internal static void azq(CCollection* c) { throw new NotImplementedException(); } // issue 4
    internal static void azt(CCollection* c) { throw new NotImplementedException(); } // issue 4
    internal static void azu(CCollectionList* l) { throw new NotImplementedException(); } // issue 4
    internal static void _Parse(CFileItem* i) { throw new NotImplementedException(); } // issue 4
    internal static void anz(CAudio* a, uint latency, uint period) { throw new NotImplementedException(); } // issue 4
    internal static void aob(CAudio* a) { throw new NotImplementedException(); } // issue 4
    internal static void aob(uint a) { throw new NotImplementedException(); } // issue 4
    internal static void FinalizeAudio(CAudio* a) { throw new NotImplementedException(); } // issue 4
    internal static bool BeamOn(CProgram* p, int src, int u, int b) { throw new NotImplementedException(); } // issue 5
    internal static bool BeamOff(CProgram* p, int src, int u, int b) { throw new NotImplementedException(); } // issue 5
    internal static bool MuteBeamOn(CProgram* p, int src) { throw new NotImplementedException(); } // issue 5
    internal static bool MuteBeamOff(CProgram* p, int src) { throw new NotImplementedException(); } // issue 5
    internal static bool BeamBeamOn(uint beam, int src) { throw new NotImplementedException(); } // issue 5
    internal static bool BeamBeamOff(uint beam, int src) { throw new NotImplementedException(); } // issue 5
    internal static bool BeamPlaying(CProgram* p, uint u, uint b) { throw new NotImplementedException(); } // issue 5
    internal static bool IsBeamBlocked(CProgram* p, uint u, uint b) { throw new NotImplementedException(); } // issue 5
    internal static void bgq(CGlobal* g, int src, int u, int b, bool on) { throw new NotImplementedException(); } // issue 5
    internal static void atx(CBeam* b, CProgram* p) { throw new NotImplementedException(); } // issue 5
    internal static void aua(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static void aud(CBeam* b, int mtEnd) { throw new NotImplementedException(); } // issue 5
    internal static bool aue(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static void auk(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static void aum(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static void aun(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static void auo(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static bool aus(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static bool auv(CBeam* b, int src) { throw new NotImplementedException(); } // issue 5
    internal static void avc(CBeam* b, int x) { throw new NotImplementedException(); } // issue 5
    internal static void ave(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static void avf(CBeam* b) { throw new NotImplementedException(); } // issue 5
    internal static void SetMasterTempo(CProgram* p, float f) { throw new NotImplementedException(); } // issue 5
    internal static float GetNominalTempoBPM(CProgram* p) { throw new NotImplementedException(); } // issue 5
    internal static float GetTempoBPM(CProgram* p) { throw new NotImplementedException(); } // issue 5
    internal static void SetTempoBPM(CProgram* p, float f) { throw new NotImplementedException(); } // issue 5
    internal static void PlayTempo(CProgram* p, float f) { throw new NotImplementedException(); } // issue 5
    internal static int PauseSong(CProgram* p, bool stop) { throw new NotImplementedException(); } // issue 5
    internal static bool ContinueSong(CProgram* p, int pos) { throw new NotImplementedException(); } // issue 5
    internal static void StopSong(CProgram* p, int t) { throw new NotImplementedException(); } // issue 5
    internal static void TriggerAdvance(CProgram* p) { throw new NotImplementedException(); } // issue 5
    internal static void bnt(CProgram* p, int mt) { throw new NotImplementedException(); } // issue 5
    internal static void box(CProgram* p) { throw new NotImplementedException(); } // issue 5
    internal static void StopRecording(CProgram* p) { throw new NotImplementedException(); } // issue 6
    internal static void DoRecord(CProgram* p) { throw new NotImplementedException(); } // issue 6
    internal static void StartAutoSavePlayback(CProgram* p, sbyte* path) { throw new NotImplementedException(); } // issue 6
    internal static void StopPlayback(CProgram* p) { throw new NotImplementedException(); } // issue 6
    internal static void ActivateVideo(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static void DeactivateVideo(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static void RefreshVideo(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static bool VideoPlaying(CProgram* p) { throw new NotImplementedException(); } // issue 7
    internal static bool ImportFreestyleMedia(CProgram* p, sbyte* media, sbyte* name) { throw new NotImplementedException(); } // issue 7
    internal static bool LoadFreestyleMedia(CProgram* p) { throw new NotImplementedException(); } // issue 7
}
