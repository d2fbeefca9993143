using Microsoft.AspNetCore.Http;

namespace xBasic.xFile
{
    public static class FormFileExtensions
    {
        public static async Task<byte[]> ToByteArrayAsync(
            this IFormFile file)
        {
            // The whole upload is buffered in memory, so large files cost their full size in RAM.
            using var memoryStream = new MemoryStream();
            await file.CopyToAsync(memoryStream);
            return memoryStream.ToArray();
        }

        public static IFormFile ConvertByteArrayToFormFile(byte[] fileBytes, string fileName, string contentType)
        {
            // Create a MemoryStream from the byte array
            var stream = new MemoryStream(fileBytes);

            // Create the FormFile instance
            return new FormFile(
                stream,      // The MemoryStream containing byte array data
                0,           // OffsetInFile - usually 0
                fileBytes.Length, // The length of the file (byte array size)
                "file",      // The name of the form field
                fileName     // The name of the file
            )
            {
                Headers = new HeaderDictionary(),  // Can be populated with file headers if needed
                ContentType = contentType          // MIME content type (e.g., "image/jpeg", "text/plain")
            };
        }
    }

}
