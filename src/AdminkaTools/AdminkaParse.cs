namespace AdminkaTools
{
    /// <summary>
    /// Values are sequential, not bit flags: Pure (3) equals Key | File (1 | 2).
    /// </summary>
    enum FormFieldType
    {
        Common = 0x0, //README: is field that saves in DB
        Key = 0x1,
        File = 0x2, // README: is file that save on FS
        Pure = 0x3 // README: is just a string
    }
}
