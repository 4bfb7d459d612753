/*
 * Tests FileRenamingManager against real files in a throwaway temp folder. They check that
 * renaming keeps the folder and extension and moves on, that skips and renames are counted, and
 * that a refused rename leaves the position unchanged. They also check that the type index and the
 * date come from the name and the creation time. xUnit builds a new instance per test, so each
 * test gets its own folder, which Dispose deletes recursively.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using FileRenamingWizard;
using Xunit;

namespace FileRenamingWizard.Tests
{
    public class FileRenamingManagerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public FileRenamingManagerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        // A dropped path as Windows gives it: folder, backslash, name. On Linux it names one file
        // in dir, and the manager still splits it at the backslash.
        private string DroppedFile(string name)
        {
            string path = Path.Combine(dir, "folder") + "\\" + name;
            File.WriteAllText(path, name);
            return path;
        }

        [Fact]
        public void RenameKeepsFolderAndExtensionAndMovesOn()
        {
            string path = DroppedFile("Team Agenda.doc");
            FileRenamingManager manager = new FileRenamingManager(new[] { path, DroppedFile("b.txt") });

            manager.rename("ABC-Agenda-Team-2012Jan05-V01");

            Assert.False(File.Exists(path));
            Assert.True(File.Exists(Path.Combine(dir, "folder") + "\\ABC-Agenda-Team-2012Jan05-V01.doc"));
            Assert.Equal(1, manager.numRenamed);
            Assert.Equal(1, manager.curIndex);
            Assert.Equal("b.txt", manager.getOldFileName());
        }

        [Fact]
        public void SkipsAndRenamesAreCountedForTheSummary()
        {
            // With three files, skipping a, renaming b and skipping c leaves the index past the
            // end, with one rename and two skips.
            FileRenamingManager manager = new FileRenamingManager(new[] { DroppedFile("a.doc"), DroppedFile("b.doc"), DroppedFile("c.doc") });

            manager.skip();
            Assert.Equal(1, manager.curIndex);
            manager.rename("NEW");
            manager.skip();

            Assert.False(manager.hasNext);
            Assert.Equal(1, manager.numRenamed);
            Assert.Equal(2, manager.numSkipped);
        }

        [Fact]
        public void RefusedRenameKeepsTheSameFile()
        {
            FileRenamingManager manager = new FileRenamingManager(new[] { DroppedFile("a.doc"), DroppedFile("taken.doc") });

            // The kept extension makes the new name collide with taken.doc, so the rename throws
            // and the manager stays on a.doc with nothing counted.
            Assert.ThrowsAny<IOException>(() => manager.rename("taken"));

            Assert.Equal(0, manager.curIndex);
            Assert.Equal(0, manager.numRenamed);
            Assert.Equal("a.doc", manager.getOldFileName());
        }

        [Theory]
        [InlineData("Briefing Minister Labour.doc", 8)]
        [InlineData("photo.jpg", -1)]
        public void TypeIndexIsTheFirstMatchInListOrder(string name, int index)
        {
            // The file is never created, so the index comes from the name alone; a name matching
            // no entry gives -1.
            Assert.Equal(index, new FileRenamingManager(new[] { "C:\\docs\\" + name }).getTypeIndex());
        }

        [Fact]
        public void DateIsTheCreationDateInTheFormSaveTakes()
        {
            string path = DroppedFile("a.doc");
            File.SetCreationTime(path, new DateTime(2012, 1, 5, 10, 0, 0));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Setting the culture to en-US makes the month abbreviation Jan; the finally block
            // restores the thread's culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal("2012Jan05", new FileRenamingManager(new[] { path }).getDate());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DateFallsBackWhenTheCreationTimeCannotBeRead()
        {
            // The null character makes the path invalid, so no creation time can be read and the
            // placeholder Date is returned.
            Assert.Equal("Date", new FileRenamingManager(new[] { dir + "\\a\0b.doc" }).getDate());
        }
    }
}
