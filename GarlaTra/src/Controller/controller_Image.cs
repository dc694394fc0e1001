/*
 * Resizes image files in place and recognises image and PDF files by their leading bytes.
 * ResizeImg clears a read-only flag and loads the file. It applies any EXIF orientation through
 * RotateImage, then picks target dimensions either from GetSizeProportions or from the exact
 * bounds. It redraws the image at high quality and writes it back to the same path through
 * SaveImage. The maxWidth and maxHeight bounds are shared state that persists across calls;
 * SetMaxWidth and SetMaxHeight set them before a resize, and 0 leaves that direction unbounded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace GarlaTra.Controller {
    class controller_Image {
        public controller_Image() {
            this.maxWidth = 0;
            this.maxHeight = 0;
        }
        /// <summary>
        /// Upper bounds in pixels, where 0 means no bound in that direction; both start at 0, so a
        /// fresh instance keeps each image at its original size.
        /// </summary>
        private int maxWidth;
        private int maxHeight;

        //Finds the codec for an image format
        private ImageCodecInfo GetEncoder(ImageFormat format) {
            // Returns the first codec whose FormatID equals the format's Guid, or null when none
            // matches; SaveImage passes the result straight to Image.Save.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs) {
                if (codec.FormatID == format.Guid) {
                    return codec;
                }
            }
            return null;
        }
        //Rotate constraints
        const int OrientationKey = 0x0112; //EXIF code for Orientation
        /// <summary>
        /// Values of the EXIF Orientation tag that RotateImage switches on; each one says how the
        /// stored pixels must be turned or mirrored to display upright.
        /// </summary>
        const int NotSpecified = 0; // 0000
        const int NormalOrientation = 1; // 0001
        const int MirrorHorizontal = 2; // 0010
        const int UpsideDown = 3; // 0011
        const int MirrorVertical = 4; // 0100
        const int MirrorHorizontalAndRotateRight = 5; // 0101
        const int RotateLeft = 6; // 0110
        const int MirorHorizontalAndRotateLeft = 7; // 0111
        const int RotateRight = 8; // 1000

        public bool IsValidImage(string path) {
            // The whole file is read even though only a few leading bytes are compared; a file
            // shorter than a signature gives a shorter sequence from Take and simply fails that
            // comparison.
            byte[] fileBytes = File.ReadAllBytes(path);            
            byte[] bmp = System.Text.Encoding.ASCII.GetBytes("BM"); // BMP
            byte[] gif = System.Text.Encoding.ASCII.GetBytes("GIF"); // GIF
            byte[] png = new byte[] { 137, 80, 78, 71 };              // PNG
            byte[] tiff1 = new byte[] { 73, 73, 42 };                 // TIFF
            byte[] tiff2 = new byte[] { 77, 77, 42 };                 // TIFF
            byte[] jpeg = new byte[] { 255, 216, 255, 224 }; // jpeg			            
            // Checks run in order and the first match wins. The JPEG check compares only the first
            // three bytes of its four-byte array, so the fourth byte of the file is not examined.
            if (bmp.SequenceEqual(fileBytes.Take(bmp.Length)))
                return true;
            else if (gif.SequenceEqual(fileBytes.Take(gif.Length)))
                return true;
            else if (png.SequenceEqual(fileBytes.Take(png.Length)))
                return true;
            else if (tiff1.SequenceEqual(fileBytes.Take(tiff1.Length)))
                return true;
            else if (tiff2.SequenceEqual(fileBytes.Take(tiff2.Length)))
                return true;
            else if (jpeg.Take(3).SequenceEqual(fileBytes.Take(3)))
                return true;
            else
                return false;
        }
        public bool IsValidPDF(string path) {
            // Like IsValidImage, this reads the whole file and compares only the four leading
            // bytes; an empty file returns false.
            byte[] fileBytes = File.ReadAllBytes(path);
            byte[] pdfHeader = new byte[] { 0x25, 0x50, 0x44, 0x46 }; // Header of a PDF.
            if (pdfHeader.SequenceEqual(fileBytes.Take(pdfHeader.Length)))
                return true;
            else
                return false;
        }
        public static bool IsFileReadOnly(string FileName)
        {
            FileInfo info = new FileInfo(FileName);
            return info.IsReadOnly;
        }
        public void ResizeImg(string path, bool customDimensions) {
            string extension = Path.GetExtension(path.ToLower());
            // The read-only flag is cleared up front because the resized image is saved over the
            // same path, and the flag is not restored afterwards.
            if (IsFileReadOnly(path))
            {
                File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
            }

            try {
                Bitmap newImage;
                // Image.FromFile keeps the file locked until the image is disposed, so the result
                // is copied into newImage inside this block and saved only after the using ends.
                using (Image image = Image.FromFile(path)) {
                    // RotateImage turns the image in place, so the Width and Height read below are
                    // the values after rotation; the 90 and 270 degree cases swap them.
                    if (image.PropertyIdList.Contains(OrientationKey)){
                        RotateImage(image);
                    }
                    List<int> sizeDims;
                    if (!customDimensions) {
                        sizeDims = GetSizeProportions(image.Width, image.Height);
                    }
                    else {
                        // In custom mode the exact bounds are used only when both are set, which
                        // can change the aspect ratio; if either is 0, the code falls back to
                        // proportional scaling.
                        if (this.maxWidth == 0 || this.maxHeight == 0) {
                            sizeDims = GetSizeProportions(image.Width, image.Height);
                        }
                        else {
                            sizeDims = new List<int>() { this.maxWidth, this.maxHeight };
                        }
                    }
                    using (Bitmap img = new Bitmap(sizeDims[0], sizeDims[1])) {
                        using (Graphics graph = Graphics.FromImage(img)) {
                            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                            graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                            graph.DrawImage(image, 0, 0, sizeDims[0], sizeDims[1]);
                        }
                        // Copies the drawn bitmap so that it outlives the using block that
                        // disposes img.
                        newImage = new Bitmap(img);
                    }
                }
                SaveImage(newImage, path, extension);
                newImage.Dispose();
            }
            catch (Exception error) {
                // Failures here, such as an unreadable file or an unsupported orientation, happen
                // before SaveImage writes anything, so the file content stays as it was and the
                // error only reaches the console.
                Console.WriteLine(error);
            }
        }

        private Image RotateImage(Image i) {
            // Only the first byte of the tag value is read. RotateFlip changes the image in place,
            // so the caller can ignore the returned reference.
            int orientation = i.GetPropertyItem(OrientationKey).Value[0];
            switch (orientation) {
                case NotSpecified: // Assume it is good.
                case NormalOrientation:
                    // No rotation required.
                    break;
                case MirrorHorizontal:
                    i.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    break;
                case UpsideDown:
                    i.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case MirrorVertical:
                    i.RotateFlip(RotateFlipType.Rotate180FlipX);
                    break;
                case MirrorHorizontalAndRotateRight:
                    i.RotateFlip(RotateFlipType.Rotate90FlipX);
                    break;
                case RotateLeft:
                    i.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case MirorHorizontalAndRotateLeft:
                    i.RotateFlip(RotateFlipType.Rotate270FlipX);
                    break;
                case RotateRight:
                    i.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                default:
                    // Values outside 0 to 8 throw here; ResizeImg catches the exception and leaves
                    // that file unchanged.
                    throw new NotSupportedException("An orientation of " + orientation + " isn't implemented.");
            }
            return i;
        }
        private List<int> GetSizeProportions(int width, int height) {
            List<int> returnSizes = new List<int>();
            int maxWidthTemp = this.maxWidth;
            int maxHeightTemp = this.maxHeight;
            // An unset bound is replaced by the image's own size, which gives a ratio of 1 on that
            // side so that Math.Min never enlarges the image beyond it.
            if (maxWidthTemp == 0) {
                maxWidthTemp = width;
            }
            if (maxHeightTemp == 0) {
                maxHeightTemp = height;
            }
            double wRatio = (double)maxWidthTemp / width;
            double hRatio = (double)maxHeightTemp / height;
            // Example: bounds of 550 by 0 on a 1100 by 800 image give ratios of 0.5 and 1.0, so
            // 0.5 is used and the result is 550 by 400. When both bounds are set, a smaller image
            // can be enlarged, and the int casts truncate fractions.
            double ratio = Math.Min(wRatio, hRatio);
            returnSizes.Add((int)(width * ratio));
            returnSizes.Add((int)(height * ratio));
            return returnSizes;
        }
        private void SaveImage(Image newImage, string filePath, string extension) {
            //Set quality
            System.Drawing.Imaging.EncoderParameter myEncoderParameter;
            System.Drawing.Imaging.EncoderParameters myEncoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
            // The same single parameter, quality 90, is passed whichever encoder is chosen below.
            myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 90L);
            myEncoderParameters.Param[0] = myEncoderParameter;
            // Save errors are swallowed here, so ResizeImg carries on as if the save succeeded
            // even when nothing was written.
            try {
                //Saving
                if (extension == ".png") {
                    // The extension arrives lowercased from ResizeImg. Only .png and .bmp keep
                    // their own format; every other extension, including .gif and .tif, is written
                    // as JPEG under the original file name.
                    newImage.Save(filePath, GetEncoder(ImageFormat.Png), myEncoderParameters);
                }
                else if (extension == ".bmp") {
                    newImage.Save(filePath, GetEncoder(ImageFormat.Bmp), myEncoderParameters);
                }
                else {
                    newImage.Save(filePath, GetEncoder(ImageFormat.Jpeg), myEncoderParameters);
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// A bound persists until it is set again; controller_Main resets both bounds before it
        /// applies a preset.
        /// </summary>
        public void SetMaxWidth(int width) {
            this.maxWidth = width;
        }
        public void SetMaxHeight(int height) {
            this.maxHeight = height;
        }
    }
}
