/*
 * Wraps a list so it serializes as an object with a dataList field; a default value holds null.
 */
namespace Velnotia.SaveStateSystem.Dto
{
    using System.Collections.Generic;

    public struct ListHolderDto<T>
    {
        public List<T> dataList;

        public ListHolderDto(List<T> _dataList)
        {
            dataList = _dataList;
        }
    }
}
