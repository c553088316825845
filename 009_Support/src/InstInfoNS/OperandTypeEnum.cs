/*
 * Byte codes classifying an operand's form, with 不支持 at zero.
 */
namespace Support.InstInfoNS
{
    public enum OperandTypeEnum : byte
    {
        不支持,
        整数16位,
        整数32位,
        浮点32位,
        对象,
        带偏移的对象,
        字对象的位,
        位对象合成的字,
        带偏移的字对象的位,
        带偏移的位对象合成的字,
        普通标号,
        中断标号
    }

}
