/*
 * Maps content types to numeric file type IDs, reusing a matching entry or registering a new one.
 * The list and ID counter are static, so all instances share them.
 */
using System.Collections.Generic;
using WebMon.Upgrade.SettingsContainerV2015;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    class CustomFileTypes
    {
        public static List<FileType> FileTypesList = new List<FileType>();

        public CustomFileTypes()
        {
        }

        public int GetCustomFileTypeId(string contentType, string description)
        {
            // Matching ignores case, so "Text/HTML" finds an entry reported as "text/html"; the
            // first match wins.
            var item = FileTypesList.Find(f => string.Compare(f.MimeTypeReported, contentType, System.StringComparison.InvariantCultureIgnoreCase) == 0);
            if (item != null)
                return item.ID;

            return AddFileType(contentType, description);
        }

        private int AddFileType(string contentType, string description)
        {
            FileTypesList.Add(new FileType
            {
                ID = FileTypeId,
                Description = description,
                Name = contentType,
                MimeTypeReported = contentType,
                DeclaredMimeTypes = new DeclaredMimeTypes {contentType},
                DetectedMimeTypes = new DetectedMimeTypes()
            });
            // Post-increment returns the ID just stored, so the first added type gets 33 and the
            // next 34.
            return FileTypeId++;
        }

        private static int FileTypeId = 33;
    }
}
