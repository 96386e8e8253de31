using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using HTTPAnalyzerStd;
using Xunit;

namespace HTTPAnalyzer.Tests
{
    /// <summary>
    /// Job 3 needs the COM server, which Linux lacks; what it rests on here is that
    /// new HTTPAnalyzerStandAlone() makes the class, and that each member binds by its interface's DispId.
    /// </summary>
    public class StandAloneTests
    {
        [Fact]
        public void TheCoClassBindsEachMemberByTheDispIdOfItsInterface()
        {
            Type coClass = typeof(HTTPAnalyzerStandAlone).GetCustomAttribute<CoClassAttribute>().CoClass;
            Assert.True(typeof(HTTPAnalyzerStandAlone).IsAssignableFrom(coClass));
            foreach (MemberInfo member in typeof(IHTTPAnalyzerStandAlone).GetMembers().Concat(typeof(IHTTPAnalyzer).GetMembers())
                .Where(member => !(member is MethodInfo && ((MethodInfo) member).IsSpecialName)))
            {
                Assert.Equal(member.GetCustomAttribute<DispIdAttribute>().Value, coClass.GetMember(member.Name).Single().GetCustomAttribute<DispIdAttribute>().Value);
            }
        }
    }
}
