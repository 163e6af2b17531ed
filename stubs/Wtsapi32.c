/*
 * Stand-in for Windows' Wtsapi32.dll (the terminal services API), which does not exist here. It exports
 * only the virtual channel calls that AlmeLor makes. Its client end is a folder, named by the environment
 * variable VIRTUAL_CHANNEL_DIR (the current folder when unset): reads take <name>.in on from where the last
 * read stopped, and writes are appended to <name>.out. The build compiles it into libWtsapi32.dll.so, where
 * .NET's DllImport("Wtsapi32.dll") finds it.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

/* An open channel: the paths of its two files and how far it has read. */
struct channel
{
	char in[4096];
	char out[4096];
	long position;
};

/* Opens the channel of the given name; NULL with errno set when <name>.in is missing. The server and
 * session are not looked at. */
void *WTSVirtualChannelOpen(void *server, int sessionId, const char *virtualName)
{
	const char *dir = getenv("VIRTUAL_CHANNEL_DIR");
	struct channel *channel = calloc(1, sizeof *channel);

	if (channel == NULL) {
		return NULL;
	}
	snprintf(channel->in, sizeof channel->in, "%s/%s.in", dir ? dir : ".", virtualName);
	snprintf(channel->out, sizeof channel->out, "%s/%s.out", dir ? dir : ".", virtualName);
	if (access(channel->in, R_OK) != 0) {
		int error = errno;
		free(channel);
		errno = error;
		return NULL;
	}
	return channel;
}

/* Appends length bytes to <name>.out. */
int WTSVirtualChannelWrite(void *channelHandle, const char *data, int length, int *bytesWritten)
{
	struct channel *channel = channelHandle;
	FILE *file;

	if (channel == NULL) {
		errno = EBADF;
		return 0;
	}
	if ((file = fopen(channel->out, "ab")) == NULL) {
		return 0;
	}
	*bytesWritten = (int)fwrite(data, 1, (size_t)length, file);
	if (fclose(file) != 0) {
		return 0;
	}
	return *bytesWritten == length;
}

/* Reads up to length bytes of <name>.in from where the last read stopped; FALSE when nothing is there.
 * The timeout is not waited for: what the file holds has already come. */
int WTSVirtualChannelRead(void *channelHandle, int timeOut, char *data, int length, int *bytesRead)
{
	struct channel *channel = channelHandle;
	FILE *file;

	if (channel == NULL) {
		errno = EBADF;
		return 0;
	}
	if ((file = fopen(channel->in, "rb")) == NULL) {
		return 0;
	}
	*bytesRead = fseek(file, channel->position, SEEK_SET) == 0 ? (int)fread(data, 1, (size_t)length, file) : 0;
	fclose(file);
	channel->position += *bytesRead;
	return *bytesRead > 0;
}

/* Closes the channel and frees it; FALSE when there is none. */
int WTSVirtualChannelClose(void *channelHandle)
{
	if (channelHandle == NULL) {
		errno = EBADF;
		return 0;
	}
	free(channelHandle);
	return 1;
}
