internal enum SaveMode
{
    SaveExisting,
    SaveAs,
    SaveNew
}
