/*
 * Defines an exception with no members beyond those inherited from Exception.
 */
using System;

namespace SelsaRen.SourceControl.Git.GitSessionFactoryConfigurations
{
    public class TestOKException : Exception
    {
    }
}
