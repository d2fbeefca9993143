/*
 * A contract for file storage in which uploads go into a named folder and later calls address
 * files by Guid.
 */
using Microsoft.AspNetCore.Http;
using xBasic.Common;

namespace xBasic.xFile
{
    public interface IFileService
    {
        public xResult Upload(IFormFile file, string folder);

        public xResult Download(Guid id);

        public xResult Delete(Guid id);
    }
}
