/*
 * Contract that receives a new width and height as two integers.
 */
namespace UIInfrastructure.Abstracts.View
{
    public interface IResizable
    {
        void SizeChanged(int newWidth, int newHeight);
    }
}
