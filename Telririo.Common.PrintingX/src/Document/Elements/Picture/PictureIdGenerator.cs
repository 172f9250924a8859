/*
 * Hands out picture ids from one static counter shared by all instances, starting at 1001.
 */
namespace Telririo.Common.PrintingX.Document.Elements.Picture
{
    internal class PictureIdGenerator
    {
        private static uint _currentId = 1000;

        public uint GenerateId()
        {
            _currentId++;
            return _currentId;
        }
    }
}
