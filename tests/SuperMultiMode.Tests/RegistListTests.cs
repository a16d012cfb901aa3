/*
 * Checks that REGIST_LIST refuses a duplicate name and that a second instance loads both saved
 * names, in order, from a temporary file; it also checks that REGIST_LIST_2 finds an entry by its
 * column-0 text and returns the value stored beside it.
 */
using System.IO;
using Xunit;

namespace SuperMultiMode.Tests
{
    public class RegistListTests
    {
        [Fact]
        public void RegistrationListRefusesDuplicateAndSurvivesSaveAndLoad()
        {
            string strPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dat");
            var list = new REGIST_LIST();
            list.Init();
            list.SetFilePath(strPath);
            Assert.True(list.AddRegist("Tanaka"));
            Assert.True(list.AddRegist("Suzuki"));
            Assert.False(list.AddRegist("Tanaka"));
            Assert.True(list.SaveData());

            var listRead = new REGIST_LIST();
            listRead.Init();
            listRead.SetFilePath(strPath);
            Assert.True(listRead.LoadData());
            Assert.Equal(2, listRead.GetRegistNum());
            Assert.Equal("Tanaka", listRead.GetData(0));
            Assert.Equal("Suzuki", listRead.GetData(1));

            var btList = new REGIST_LIST_2();
            btList.Init();
            btList.AddRegist("F4 30 B9 71 3A 9E ", "P-0001");
            Assert.Equal(0, btList.Search(0, "F4 30 B9 71 3A 9E "));
            Assert.Equal("P-0001", btList.GetData(1, 0));
            File.Delete(strPath);
        }
    }
}
