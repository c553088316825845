/*
 * Declares a pass/fail result with error text for PLC test communication, plus internal codes for
 * rejected values.
 */
#pragma warning disable 1591

namespace DLTestSever.ProtocolLayer.PLCTest
{
    public struct PLCTestCommResult
    {
        public bool Result;

        public string ErrMsg;
    }
}

namespace ValueErrors
{
    /// <summary>
    /// Declared with no explicit values, so the three members are numbered 0, 1 and 2 in order.
    /// </summary>
    internal enum ValueErrorCode
    {
        UnsupprotDataType,
        UnsupportValue,
        ValueOutOfRange
    }
}
