/// <summary>
/// Byte-backed result enum: NONE is zero, then BUTN and CODE.
/// </summary>
internal enum pResult : byte {
    NONE = 0,
    BUTN = 1,
    CODE = 2,
}
