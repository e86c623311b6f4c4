/*
 * Holds file extension names, without a leading dot, as string constants shared across the
 * program.
 */
namespace ObbeNex.Base
{
    public static class CFileExtensions
    {

        public const string FileExtension_PDF = "PDF";
        public const string FileExtension_MFForm = "MFForm";
        public const string FileExtension_OblaBex = "OblaBex";
        public const string FileExtension_AlmeNo = "AlmeNo";

    }
}
