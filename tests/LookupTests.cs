/*
 * Types trace numbers into the page and checks the groups and messages each lookup produces. The
 * cases are a domestic number split by info type, a switch to the imported service through the
 * picker, a bundle number, blank input, an unknown number and a service that cannot be reached.
 * The lookups go over the web, as the proxy test shows.
 */
using System.Net;
using Xunit;

namespace AnimalTrace.Tests
{
    public class LookupTests
    {
        readonly AppPage app = new AppPage();

        [Fact]
        public void TypedDomesticNumberShowsOneGroupPerInfoType()
        {
            app.Type(" 002083379420 ");

            Assert.Equal("002083379420", app.ViewModel.TraceNo);
            Assert.Equal(new[] { "개체 정보", "사육 정보", "도축 정보", "포장 처리 정보" }, app.Headers);
            // Group codes follow the info types 1 to 4, and each item in a group pairs a Name with
            // a Desc.
            Assert.Equal(new[] { "1", "2", "3", "4" }, app.ViewModel.TraceNos.Select(group => group.Code));
            Assert.Equal(new[] { "cattleNo=002083379420", "lsTypeNm=한우", "sexNm=거세", "birthYmd=20180305" },
                app.ViewModel.TraceNos[0].Select(item => $"{item.Name}={item.Desc}"));
            // Both farm records of infoType 2 stand in the one group.
            Assert.Equal(8, app.ViewModel.TraceNos[1].Count);
        }

        [Fact]
        public void PickerLooksTheNumberUpAgainInTheImportedService()
        {
            app.Type("330210517004");
            // The domestic lookup finds nothing for this number. Setting the picker then repeats
            // the lookup without retyping, and WaitIdle runs before the asserts.
            Assert.Empty(app.ViewModel.TraceNos);

            app.Picker.SelectedIndex = 1;
            app.WaitIdle();

            Assert.Equal("수입", app.ViewModel.SelectedItemBundleType.Name);
            Assert.Equal(new[] { "이력번호 330210517004" }, app.Headers);
            Assert.Contains(app.ViewModel.TraceNos[0], item => item.Name == "originNm" && item.Desc == "스페인");
        }

        [Fact]
        public void ImportedBundleShowsEveryRecordItCovers()
        {
            app.Picker.SelectedIndex = 1;
            app.Type("A20201012000101");

            // A single bundle number expands into three record groups, with the codes shown here.
            Assert.Equal(new[] { "120201012001", "120201012002", "120201012003" }, app.ViewModel.TraceNos.Select(group => group.Code));
        }

        [Fact]
        public void EmptyFieldAsksForANumberWithoutCallingAService()
        {
            app.Type("002083379420");
            bool busy = false;
            // The flag records any IsBusy change. It staying false shows that blank input never
            // started a lookup, even though the earlier groups are cleared.
            app.ViewModel.PropertyChanged += (sender, e) => busy |= e.PropertyName == "IsBusy";

            app.Type("   ");

            Assert.False(busy);
            Assert.Empty(app.ViewModel.TraceNos);
            Assert.Equal("이력번호를 입력하거나", app.ViewModel.EmptyMessage1);
        }

        [Fact]
        public void UnknownNumberSaysNothingWasFound()
        {
            app.Type("999999999999");
            Assert.Equal("조회된 이력정보가 없습니다.", app.ViewModel.EmptyMessage1);
            // TraceNo still holds the unknown number even though nothing was found.
            Assert.Equal("999999999999", app.ViewModel.TraceNo);

            // The imported detail service answers {} for a number it does not hold.
            app.Type("002083379420");
            app.Picker.SelectedIndex = 1;
            app.WaitIdle();
            Assert.Empty(app.ViewModel.TraceNos);
            Assert.Equal("조회된 이력정보가 없습니다.", app.ViewModel.EmptyMessage1);
        }

        [Fact]
        public void UnreachableServiceSaysTheLookupFailed()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Requests are sent to a local proxy address so the lookup fails. The finally block
            // restores the global proxy so later tests still reach the service.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            try
            {
                app.Type("002083379420");
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }

            Assert.Empty(app.ViewModel.TraceNos);
            Assert.Equal("이력정보 조회에 실패했습니다.", app.ViewModel.EmptyMessage1);
        }
    }
}
