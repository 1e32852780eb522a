/*
 * Stand-in for the Nepting POS library NepPosDLL32.dll and the S300 card terminal behind it
 * (ElneTro.UI/src/Component/Terminal/Nepting: Library.cs declares the entry points, S300.cs
 * calls them), for Linux, where the maker's Windows library cannot load.
 *
 * Build: g++ -shared -fPIC -o NepPosDLL32.dll NepPosDLL32.cpp
 * The test project does it after each build into its output folder, under the exact name that
 * the DllImport asks for and .NET probes first.
 *
 * It exports the entry points that S300 calls. The terminal is on this machine: doPing and
 * InitNepLib accept an EFT address 127.0.0.1:<port> or localhost:<port> only. A Debit PosRequest
 * sent with SendNepMessage is answered, at the next ReceiveNepMessage, by a PosResponse made from
 * the request: an amount from 0.01 up to 1000.00 is approved (GLOBAL_STATUS 1, an authorisation
 * number, and a holder ticket with the amount, the currency and the merchant transaction id);
 * a larger amount is refused with EXTENDED_RESULT 25 (amount too high), a zero one with 26.
 */
#include <cstdio>
#include <cstdlib>
#include <map>
#include <string>

typedef std::map<std::string, std::string> Message;

// The EFT address given to InitNepLib, empty while the library is closed.
static std::string eftAddress;
// The terminal's answer to the last request, handed over by ReceiveNepMessage.
static Message answer;
static unsigned long authorisations = 0;

static std::string Field(const Message &message, const char *name)
{
	Message::const_iterator field = message.find(name);
	return field == message.end() ? std::string() : field->second;
}

extern "C" {

int doPing(const char *address)
{
	std::string text = address ? address : "";
	size_t colon = text.rfind(':');
	if (colon == std::string::npos || colon + 1 == text.size())
		return 105;
	std::string host = text.substr(0, colon);
	return host == "127.0.0.1" || host == "localhost" ? 0 : 105;
}

int InitNepLib(const char *address)
{
	if (doPing(address) != 0)
		return 0;
	eftAddress = address;
	answer.clear();
	return 1;
}

int CloseNepLib()
{
	eftAddress.clear();
	answer.clear();
	return 1;
}

void *CreateNepMessage()
{
	return new Message();
}

int FreeNepMessage(void *message)
{
	delete static_cast<Message *>(message);
	return 1;
}

int SetNepField(void *message, const char *name, const char *value)
{
	(*static_cast<Message *>(message))[name] = value ? value : "";
	return 1;
}

// The text stays valid until the message is changed or freed; an absent field gives NULL.
const char *GetNepField(void *message, const char *name)
{
	Message &fields = *static_cast<Message *>(message);
	Message::iterator field = fields.find(name);
	return field == fields.end() ? NULL : field->second.c_str();
}

int SendNepMessage(void *message)
{
	const Message &request = *static_cast<Message *>(message);
	if (eftAddress.empty() || Field(request, "MESSAGE_NAME") != "PosRequest")
		return 0;

	answer.clear();
	answer["MESSAGE_NAME"] = "PosResponse";
	answer["MESSAGE_TYPE"] = Field(request, "MESSAGE_TYPE");
	answer["MESSAGE_ID"] = Field(request, "MESSAGE_ID");
	answer["MERCHANT_TRS_ID"] = Field(request, "MERCHANT_TRS_ID");
	if (Field(request, "MESSAGE_TYPE") != "Debit")
	{
		answer["GLOBAL_STATUS"] = "0";
		answer["EXTENDED_RESULT"] = "14";
		return 1;
	}

	unsigned long amount = strtoul(Field(request, "AMOUNT").c_str(), NULL, 10);
	if (amount == 0 || amount > 100000)
	{
		answer["GLOBAL_STATUS"] = "0";
		answer["EXTENDED_RESULT"] = amount == 0 ? "26" : "25";
		return 1;
	}

	int fraction = atoi(Field(request, "CURRENCY_FRACTION").c_str());
	unsigned long unit = 1;
	for (int i = 0; i < fraction; i++)
		unit *= 10;
	char number[16], line[64];
	snprintf(number, sizeof number, "%06lu", ++authorisations);
	snprintf(line, sizeof line, "%lu,%0*lu %s", amount / unit, fraction, amount % unit, Field(request, "CURRENCY_ALPHA").c_str());

	answer["GLOBAL_STATUS"] = "1";
	answer["EXTENDED_RESULT"] = "11";
	answer["AUTHORIZATION_NUMBER"] = number;
	answer["POS_FINAL_AMOUNT"] = Field(request, "AMOUNT");
	answer["HOLDER_TICKET"] = std::string("CARTE BANCAIRE\nDEBIT\nMONTANT ") + line
		+ "\nTRANSACTION " + Field(request, "MERCHANT_TRS_ID")
		+ "\nAUTORISATION " + number + "\nTICKET CLIENT";
	return 1;
}

// The terminal answers at once: a request sent gives its answer, else the message stays empty.
int ReceiveNepMessage(void *message, unsigned int timeoutMS)
{
	if (answer.empty())
		return 0;
	*static_cast<Message *>(message) = answer;
	answer.clear();
	return 1;
}

}
