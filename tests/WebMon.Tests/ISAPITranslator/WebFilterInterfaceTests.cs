/*
 * Exercises WebFilterInterface's per-request storage and its mapping of filter results, all keyed
 * by a request id. With the constructor flag true, server variables, headers, the write callback
 * and error codes are kept per id in a session from GetSession. With the flag false nothing is
 * kept. Disposing the interface must leave no filter loaded.
 */
using System.Collections.Generic;
using Xunit;

namespace WebMon.Tests.ISAPITranslator
{
    public class WebFilterInterfaceTests
    {
        [Fact]
        public unsafe void KeepsSessionDataAndMapsFilterResults()
        {
            using (var filter = new WebFilterInterface(true))
            {
                var vars = new Dictionary<string, string> { { "REMOTE_ADDR", "127.0.0.1" } };
                filter.SetServerVars(7, vars);
                Assert.Equal("127.0.0.1", filter.GetServerVars(7)["REMOTE_ADDR"]);
                WebSession session = WebFilterInterface.GetSession(7);
                session.SetHeaders(new Dictionary<string, string> { { "Host", "a.test" } });
                session.SetHeader("Host", "example.test");
                Assert.Equal("example.test", filter.GetHeaders(7)["Host"]);
                // Header changes made through the session are visible from the filter, and the
                // session records that its headers were modified.
                Assert.True(session.GetHeadersMod());

                byte[] written = null;
                filter.SetWriteToClient(7, (id, data) => { written = data; return true; });
                Assert.True(session.GetWriteToClientPf()(7, new byte[] { 1, 2 }));
                Assert.Equal(new byte[] { 1, 2 }, written);

                // A known request id reports 200, an unknown one 500.
                Assert.Equal(200, filter.GetLastErrorCode(7));
                Assert.Equal(500, filter.GetLastErrorCode(8));
                // An error result returns 2 and sets the request's code from the thread's last
                // error: 5 gives 405 and 6 gives 500. All-handled returns 1 and an unknown result
                // 0.
                KERNEL32.SetLastError(5);
                Assert.Equal(2, filter.ConvertResult(7, (int)WPX_FILTER_NOTIFICATIONS.RT_FILTER_ERROR));
                Assert.Equal(405, filter.GetLastErrorCode(7));
                KERNEL32.SetLastError(6);
                filter.ConvertResult(7, (int)WPX_FILTER_NOTIFICATIONS.RT_FILTER_ERROR);
                Assert.Equal(500, filter.GetLastErrorCode(7));
                Assert.Equal(1, filter.ConvertResult(7, (int)WPX_FILTER_NOTIFICATIONS.RT_FILTER_ALL_NOTIFICATIONS_HANDLED));
                Assert.Equal(0, filter.ConvertResult(7, 99));

                // End of request releases the request: its headers are gone, the session and its callback stay.
                Assert.True(session.AllocMemPerRequest(64) != null);
                Assert.Equal(3, filter.ConvertResult(7, (int)WPX_FILTER_NOTIFICATIONS.RT_END_OF_REQUEST_NOTIFICATION));
                Assert.Null(filter.GetHeaders(7));
                Assert.Same(session, WebFilterInterface.GetSession(7));
                Assert.NotNull(session.GetWriteToClientPf());
            }
            Assert.False(ISAPIFilterLoader.IsFilterLoaded());
        }

        [Fact]
        public void WithoutFilterNothingIsKept()
        {
            using (var filter = new WebFilterInterface(false))
            {
                filter.SetServerVars(9, new Dictionary<string, string>());
                // With the flag false the stored variables are not kept, and the error code is 0
                // rather than 500.
                Assert.Null(filter.GetServerVars(9));
                Assert.Equal(0, filter.GetLastErrorCode(9));
            }
        }
    }
}
