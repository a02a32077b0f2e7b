/*
 * Works out once per application domain which unit-test framework, if any, is loaded, by scanning
 * assembly names for the MSTest or NUnit framework. The answer is fixed when the type is first
 * used, so a framework assembly loaded later is not noticed.
 */
using System;

namespace SelsaRen.Comply.Shared.Tests
{
    public class DetectTestingFramework
    {
        static DetectTestingFramework()
        {
            Framework = TestingFramework.None;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                // Names are lowered with the invariant culture so the prefix match ignores case;
                // the first matching assembly in load-list order decides the result.
                if (assembly.FullName.ToLowerInvariant().StartsWith("microsoft.visualstudio.qualitytools.unittestframework"))
                {
                    Framework = TestingFramework.MSTest;
                    break;
                }
                if (assembly.FullName.ToLowerInvariant().StartsWith("nunit.framework"))
                {
                    Framework = TestingFramework.NUnit;
                    break;
                }
            }
        }

        public static TestingFramework Framework { get; private set; }
    }
}
