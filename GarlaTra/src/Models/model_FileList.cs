using System.Collections.Generic;

namespace GarlaTra.Models {
    /// <summary>
    /// The queue of file paths of one tab, in the order they were loaded.
    /// </summary>
    public class model_FileList {
        private List<string> filePathList = new List<string>();

        public void AppendFilePath(string filePath) {
            filePathList.Add(filePath);
        }

        public List<string> GetFilePathList() {
            return filePathList;
        }

        public void ClearFilePathList() {
            filePathList.Clear();
        }
    }
}
