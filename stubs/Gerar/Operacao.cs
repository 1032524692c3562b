// Stands in for the QR-image library "Gerar" (not served): Criar makes the QR code of a text and ImagemParaByte gives
// it as PNG bytes, through QRCoder.
using QRCoder;

namespace Gerar
{
    public class Operacao
    {
        public QRCodeData Criar(string texto)
        {
            using (var gerador = new QRCodeGenerator())
                return gerador.CreateQrCode(texto, QRCodeGenerator.ECCLevel.M);
        }

        public byte[] ImagemParaByte(QRCodeData codigo)
        {
            return new PngByteQRCode(codigo).GetGraphic(5);
        }
    }
}
